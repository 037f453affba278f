using System.Data;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.ImportExport
{
    /// <summary>
    /// Справочник товаров сети (ImportGardeliaGoodsForm): загрузка пачек строк справочника,
    /// выгрузка товаров, которых в нём нет, и счётчик мнемокодов товаров. Процедуры - по образцу
    /// IMP_GARDELIA_CODES той же формы; их имена наши.
    /// </summary>
    public class GardeliaGoodsDict_BL
    {
        private const int Timeout = 600;

        /// <summary>
        /// Строки ROW под корнем XML (GardeliaGoodsDict.ToXml) заносятся в справочник.
        /// </summary>
        public void Load(XmlDocument doc)
        {
            CustomDataService.ExecStoredProc("IMP_GARDELIA_GOODS", Timeout,
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, doc.InnerXml)).AsNonQuery();
        }

        /// <summary>
        /// Товары справочника программы, чьих кодов (APCode под корнем XML) нет в файле сети: колонки
        /// GLOBAL, GOODS, PRODUCER, COUNTRY, GOODS_KIND, VAT_RATE, REQUIRED, IMPORTANT, IN_DRUG,
        /// BARCODE.
        /// </summary>
        public DataTable ExportNew(XmlDocument doc)
        {
            DataSet ds = CustomDataService.ExecStoredProc("EXP_GARDELIA_NEW_GOODS", Timeout,
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, doc.InnerXml)).AsDataSet();
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Новые товары получают мнемокоды после value (наибольшего кода сети).
        /// </summary>
        public void SetGoodsMnemocodeCounter(long value)
        {
            CustomDataService.ExecStoredProc("IMP_GARDELIA_SET_GOODS_COUNTER", Timeout,
                CustomDataService.CreateSqlParameter("@VALUE", SqlDbType.BigInt, value)).AsNonQuery();
        }
    }
}
