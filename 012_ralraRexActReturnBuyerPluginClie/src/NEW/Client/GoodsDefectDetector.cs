/*
 * Checks return lines against a goods-defect registry and can tell the user about matches.
 * CheckDefect sends a (goods id, series, line Guid) triple for each line with a positive goods id
 * to GOODS_DEFECT_BL and returns its (goods id, series) pairs. CheckDefectWithInform filters the
 * lines again against those pairs, builds a table through the same BL instance and shows
 * FormDefectDetect modally. When nothing is found, a message box appears only for manual checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.Client;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    public class GoodsDefectDetector
    {
        private GOODS_DEFECT_BL goodsDefectBL = new GOODS_DEFECT_BL();

        public IEnumerable<Tuple<long, string>> CheckDefect(List<ACT_RETURN_FROM_BUYER_ITEM> actItems)
        {
            // An empty list skips the BL call and yields an empty result.
            if (actItems.Count > 0)
            {
               // Lines with ID_GOODS zero or below, such as services, are never sent for checking.
               var gd = (from w in actItems
                         where w.ID_GOODS > 0
                         select new Tuple<long, string, Guid>(w.ID_GOODS, w.SERIES_NUMBER, w.ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL)).ToList();
                var defective = goodsDefectBL.GetDefectItems(gd);
                return defective;
            }
            return new List<Tuple<long, string>>();
        }

        public System.Windows.Forms.DialogResult  CheckDefectWithInform(List<ACT_RETURN_FROM_BUYER_ITEM> actItems, bool isManualChecking = false)
        {
               if (actItems.Count > 0)
            {
                var defective =  CheckDefect(actItems);
                   if (defective.Any())
                   {
                       // Goods id and series are matched separately, not as pairs. If (5,"A") and
                       // (7,"B") come back, a line with goods 5 and series "B" is still listed. A
                       // line with a blank series is listed whenever its goods id is flagged.
                       var a = (from w in actItems
                                where
                                    w.ID_GOODS > 0 && (defective.Select(s => s.Item1).Contains(w.ID_GOODS)) &&
                                    (string.IsNullOrWhiteSpace(w.SERIES_NUMBER) ||
                                     defective.Select(s => s.Item2).Contains(w.SERIES_NUMBER))
                                select new Tuple<string, string, DateTime>(w.GOODS, w.SERIES_NUMBER, w.SERIES_BEST_BEFORE)).ToList();
                       var d = goodsDefectBL.GetGoodsDefectDataTable(a);
                       using (var f = new FormDefectDetect(d))
                       {
                           // The dialog's result goes straight to the caller, and the using block
                           // disposes the form afterwards.
                           return f.ShowDialog();
                       }
                   }
                    else
                   {
                       if (isManualChecking)
                           System.Windows.Forms.MessageBox.Show(@"ФАЛЬСИФИКАТОВ НЕ ОБНАРУЖЕНО!!!", "ВНИМАНИЕ!!!",
                                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                                System.Windows.Forms.MessageBoxIcon.Question,
                                                                System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        }
            }
            // OK is returned for empty input, for no defects, and after the informational message
            // box.
            return System.Windows.Forms.DialogResult.OK;
        }
    }
}
