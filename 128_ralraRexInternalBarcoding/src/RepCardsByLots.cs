/*
 * Builds and shows a rack-card report by lots. ShowReport packs the lot identifiers, record counts
 * and balances into an XML parameter, asks the reports business layer for the REP_CARDS_BY_LOTS
 * data, numbers the returned rows and opens them in a Crystal report form. The form opens modally
 * or non-modally, depending on the caller. CARD_LOT_COUNT_QTY is the input record and is immutable
 * after construction. Its equality looks only at the lot identifier.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Server.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Reporting;
using ralraRex.Common;

namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Класс для построения отчета "Стеллажная карточка по партиям"
    /// </summary>
    public class RepCardsByLots
    {
        /// <summary>
        /// Отобразить отчет
        /// </summary>
        /// <param name="cards"></param>
        public void ShowReport(List<CARD_LOT_COUNT_QTY> cards, bool dialog)
        {
            // The parameter has the shape XML/LOTS/LOT, and each LOT has ID_LOT_GLOBAL, QTY and
            // OST children. For a card with Count 3 and Qty 12.5, QTY holds 3 and OST holds 12.5.
            var doc = new System.Xml.XmlDocument();

            var xml = Utils.AddNode(doc, "XML");
            var lots = Utils.AddNode(xml, "LOTS");
            foreach (var card in cards)
            {
                // Cards with an empty Guid are skipped; if every card is skipped, LOTS is sent
                // with no children.
                if (card.Id_lot_global != Guid.Empty)
                {
                    System.Xml.XmlNode lot = Utils.AddNode(lots, "LOT");
                    Utils.AddNode(lot, "ID_LOT_GLOBAL", card.Id_lot_global);
                    Utils.AddNode(lot, "QTY", card.Count);
                    Utils.AddNode(lot, "OST", card.Qty);
                }
            }

            var reports = BLProvider.Instance.GetBL(typeof(REPORTS_BL)) as IREPORTS_BL;
            // InnerXml passes the whole document, root element included, as one string.
            var ds = reports.GetData("REP_CARDS_BY_LOTS", doc.InnerXml);
            // The method stops with an information box when no table or no rows come back, and no
            // form is created.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(@"Нет данных", @"F3 TAIL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // NUM is a 1-based running number in the order the data layer returned the rows; for
            // three rows it is 1, 2, 3.
            ds.Tables[0].Columns.Add("NUM", typeof(Int32));
            for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ds.Tables[0].Rows[i]["NUM"] = i + 1;
            }

            // The report file is located by searching a path relative to the application, and the
            // result goes straight to SetDataSource.
            var reportPath = Interfaces.Utils.FindFile("Cards.rpt", new[] { "~\\..\\..\\..\\ralraRex.Reports.Client\\" });
            var form = new ReportFormCrystal();

            form.SetDataSource("Стеллажная карточка", ds, reportPath);
            // In WinForms an MDI child cannot be shown as a modal dialog, so the form is detached
            // first; ShowDialog then blocks until the user closes it.
            if (dialog)
            {
                ((Form)form).MdiParent = null;
                ((Form)form).ShowDialog();

            }
            else
            {
                // The non-modal path returns at once and leaves the form open on its own.
                form.Show();
            }
        }
    }

    /// <summary>
    /// Оболочка для параметров "Ярлык стеллажа"
    /// </summary>
    public class CARD_LOT_COUNT_QTY
    {
        /// <summary>
        /// Id_lot_global
        /// </summary>
        private Guid id_lot_global;

        /// <summary>
        /// Количество записей
        /// </summary>
        private long count;

        /// <summary>
        /// Остаток по партии
        /// </summary>
        private decimal qty;

        /// <summary>
        /// Id_lot_global
        /// </summary>
        public Guid Id_lot_global
        {
            get { return id_lot_global; }
        }

        /// <summary>
        /// Количество записей
        /// </summary>
        public long Count
        {
            get { return count; }
        }

        /// <summary>
        /// Остаток по приходу
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="id_lot_global"></param>
        public CARD_LOT_COUNT_QTY(Guid id_lot_global)
            : this(id_lot_global, 0, 0)
        { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="id_lot_global"></param>
        /// <param name="count"></param>
        /// <param name="qty"></param>
        public CARD_LOT_COUNT_QTY(Guid id_lot_global, long count, decimal qty)
        {
            // These fields have no setters, so the three values stay fixed after construction.
            this.id_lot_global = id_lot_global;
            this.count = count;
            this.qty = qty;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var item = obj as CARD_LOT_COUNT_QTY;
            if (item != null)
            {
                // Only the lot identifier is compared, so two cards for the same lot with
                // different counts or balances are equal.
                return item.Id_lot_global == id_lot_global;
            }
            else
            {
                // An object that is not a CARD_LOT_COUNT_QTY falls back to the default object
                // equality.
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
