/*
 * Stores the settings of the MDV access point exporter: the access point mnemocode and the modes
 * for picking a goods code and a price. Serialize writes them as ACCESS_POINT,
 * GOODS_CODE_SELECT_MODE and PRICE_SELECT_MODE nodes, with the modes as enum names. Deserialize
 * reads the same nodes back, so the two methods must keep matching node names.
 */
using System;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.Client.SettingsControls;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client.Exporters
{
    public class MDVAccessPointExporterSettings : IExportSettings
    {
        /// <summary>
        /// MDVAccessPointExporter builds output file names from this prefix and the pharmacy code;
        /// ass plus 12 gives ass12.dbf.
        /// </summary>
        public const string FILENAME_PREFIX = "ass";
        private string accessPoint;
        private UnloadedByCode goodsCodeSelectMode;
        private UnloadedByPrices priceSelectMode;

        #region Properties
        /// <summary>
        /// Режим выбора кода товара
        /// </summary>
        public UnloadedByCode GoodsCodeSelectMode
        {
            get { return goodsCodeSelectMode; }
            set { goodsCodeSelectMode = value; }
        }
        /// <summary>
        /// Режим выбора цены
        /// </summary>
        public UnloadedByPrices PriceSelectMode
        {
            get { return priceSelectMode; }
            set { priceSelectMode = value; }
        }
        /// <summary>
        /// Мнемокод точки доступа
        /// </summary>
        public string AccessPoint
        {
            get { return accessPoint; }
            set { accessPoint = value; }
        }

        #endregion

        /// <summary>
        /// Сторит себя в xml для хранения в бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Serialize(XmlNode root)
        {
            root.AddNode("ACCESS_POINT", accessPoint);
            root.AddNode("GOODS_CODE_SELECT_MODE", GoodsCodeSelectMode.ToString());
            root.AddNode("PRICE_SELECT_MODE", PriceSelectMode.ToString());
        }

        /// <summary>
        /// Инициализирует данные из бд
        /// </summary>
        /// <param name="root">Узел xml</param>
        public void Deserialize(XmlNode root)
        {
            accessPoint = root.GetString("ACCESS_POINT");
            // GetString is handed the names MaxCode and Lot as fallbacks, so settings saved
            // without these nodes still load. A stored name that is not a member of the enum makes
            // Enum.Parse throw.
            GoodsCodeSelectMode = (UnloadedByCode)Enum.Parse(typeof(UnloadedByCode), root.GetString("GOODS_CODE_SELECT_MODE", UnloadedByCode.MaxCode.ToString()));
            PriceSelectMode = (UnloadedByPrices)Enum.Parse(typeof(UnloadedByPrices), root.GetString("PRICE_SELECT_MODE", UnloadedByPrices.Lot.ToString()));
        }

        /// <summary>
        /// Контрол, содержащий настройки выгрузки
        /// </summary>
        public IExportSettingsControl SettingsControl
        {
            get { return new MDVAccessPointExporterSettingsControl(); }
        }
    }
}
