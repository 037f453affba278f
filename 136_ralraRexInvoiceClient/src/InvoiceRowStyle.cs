/*
 * Colours rows of the invoice journal. The constructor reads the colours once from an XML settings
 * document, and SetRowStyle applies them to each row. SetRowStyle first applies the state-order
 * rule, choosing the delay or order colour. It then applies the barcode-control rule, which runs
 * second and therefore overrides the first when both match. Any colour missing from the settings
 * stays at its default value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Окрашивает строки журнала накладных в зависимости от ИД бизнес-процесса и состояния накладной
    /// </summary>
    public class InvoiceRowStyle : IRowStyle
    {
        #region .ctor

        public InvoiceRowStyle()
        {
            // When there is no settings document or no root element, construction stops early and
            // every colour keeps its default.
            var xmlColors = new INVOICE_BL().GetRowColors();
            if (xmlColors == null)
                return;

            XmlElement root = xmlColors.DocumentElement;
            if (root == null)
                return;

            // Node names that are not recognised are ignored. If a name repeats, the later node
            // overwrites the earlier one.
            foreach (XmlNode node in root)
            {
                switch (node.Name)
                {
                    case "COLOR_ORDER":
                    {
                        // int.Parse throws on text that is not numeric. The outer FromArgb forces
                        // alpha to 255, so "16711680" (0x00FF0000, which has alpha 0) is stored as
                        // opaque red.
                        _orderColor = Color.FromArgb(255, Color.FromArgb(int.Parse(node.InnerText)));
                        break;
                    }

                    case "COLOR_DELAY":
                    {
                        _delayColor = Color.FromArgb(255, Color.FromArgb(int.Parse(node.InnerText)));
                        break;
                    }

                    case "COLOR_OF_UNCONTROLLED_ROWS_BY_BARCODE":
                    {
                        UncontrolledRowsByBarcodeColor = Color.FromArgb(255, Color.FromArgb(int.Parse(node.InnerText)));
                        break;
                    }
                }
            }
        }

        #endregion

        #region private

        private readonly Color _delayColor;
        private readonly Color _orderColor;

        #endregion

        #region Implementation of IRowStyle

        /// <summary>
        /// BackColor is assigned only when a rule matches. Otherwise the caller's style is left as
        /// it was.
        /// </summary>
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // Окраска строк в зависимости от ИД бизнес-процесса
            // по приходу из гос заказа - строка с заполненным "Заказ №"
            bool isGosOrder = !string.IsNullOrWhiteSpace(Utils.GetString(row, "ORDER_NUMBER"));
            if (isGosOrder)
            {
                // цвет меняется если заказ просрочен
                bool isDelay = Utils.GetDate(row, "MAX_DELIVERY_DAY") <= DateTime.Now;
                rowStyle.BackColor = isDelay ? _delayColor : _orderColor;
            }

            //Окраска строк, которые не были проконтроллированны по шри-коду
            var controlByBarcode = SysOption.GetValue("INVOICE_CONTROL_BY_BARCODE");
            var isControlled = Utils.GetBool(row, "IS_CONTROLLED");
            var state = Utils.GetString(row, "DOCUMENT_STATE");
            // All three must hold: the option is exactly "1", the row is not controlled, and the
            // state is "SAVE". Because this runs last, it wins over the state-order colour.
            if (controlByBarcode == "1" && !isControlled && state == "SAVE")
                rowStyle.BackColor = UncontrolledRowsByBarcodeColor;
        }

        /// <summary>
        /// Set only in the constructor, from COLOR_OF_UNCONTROLLED_ROWS_BY_BARCODE.
        /// </summary>
        public Color UncontrolledRowsByBarcodeColor { get; private set; }

        #endregion
    }
}
