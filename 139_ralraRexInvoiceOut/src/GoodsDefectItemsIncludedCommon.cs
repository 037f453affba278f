/*
 * Builds the text of the defective-goods check for outgoing invoices. GetMessage takes either all
 * invoice items or the single given item and asks GOODS_DEFECT_BL for defect entries matching
 * their goods, series and item ids. It returns null when the option is absent or disabled, or when
 * nothing matches. For a whole invoice it returns a header followed by one tab-indented line per
 * flagged item; for a single item it returns a short fixed text.
 */
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ralraRex.InvoiceOut
{
    internal class GoodsDefectItemsIncludedCommon
    {
        #region Constant fields
        private const string badMessage = "Товар является забракованным";

        private const string headerMessage = "В документе обнаружены забракованные препараты:";

        private const string itemTemplate = "\t{0}{1}";
        #endregion

        #region ReadOnly fields
        
        private readonly GOODS_DEFECT_BL goodsDefectBL = new GOODS_DEFECT_BL();

        /// <summary>
        /// Reused buffer; GetMessage clears it after building a message, so each call starts with
        /// it empty.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        #endregion

        #region Public methods
        public string GetMessage(INVOICE_OUT invoice_out, SysOptionGoodsWarnDefect options, INVOICE_OUT_ITEM item = null)
        {
            string message = null;

            if (options != null && options.Enabled)
            {
                var goods = new List<INVOICE_OUT_ITEM>();
                if (item == null)
                    goods.AddRange(invoice_out.Items);
                else
                    goods.Add(item);
                    

                // Only items with a positive goods id are passed to the lookup, as tuples of goods
                // id, series and item global id.
                var defective = goodsDefectBL.GetDefectItems(goods.Where(w => w.ID_GOODS > 0)
                                                                   .Select(
                                                                       s =>
                                                                       new Tuple<long, string, Guid>(s.ID_GOODS,
                                                                                                             s.SERIES_NUMBER,
                                                                                                             s.ID_INVOICE_OUT_ITEM_GLOBAL)).ToList());

                // An item is flagged when its goods id appears among the defect entries and its
                // series is blank or equals the series of any defect entry, not necessarily an
                // entry for the same goods. Example: an item with goods 5 and series A1 is flagged
                // when the entries are (5, B2) and (7, A1).
                var invalidItems = goods.Where(w => defective.Select(s => s.Item1).Contains(w.ID_GOODS) &&
                                                      (string.IsNullOrWhiteSpace(w.SERIES_NUMBER) ||
                                                       defective.Select(s => s.Item2).Contains(w.SERIES_NUMBER))).ToList();

                if (invalidItems.Count > 0)
                {
                    if (item == null)
                    {

                        sb.Append(headerMessage);
                        sb.Append(Environment.NewLine);

                        foreach (var g in invalidItems)
                        {
                            // Each line is a tab, the goods name and, when a series exists, the
                            // series in parentheses, for example tab + name + " (A1)".
                            sb.AppendLine(String.Format(itemTemplate, g.GOODS_NAME,
                                                        String.IsNullOrWhiteSpace(g.SERIES_NUMBER)
                                                            ? String.Empty
                                                            : " (" + g.SERIES_NUMBER + ")"));
                        }

                        message = sb.ToString();

                        sb.Clear();
                    }
                    else
                        message = badMessage;
                }
            }

            return message;
        } 
        #endregion
    }
}
