/*
 * Shows one cheque line in a lot-matching list and turns user actions into events for its owner.
 * The enable box gates the two matching flags and both buttons through UpdateState. The two
 * buttons only raise SetCorrespondanceLot or SelectLot; handlers do the matching and report back
 * through RefreshLot, RefreshNewLot and SetError. Checkbox changes raise the matching changed
 * event, whether they come from the user or from the ByGoods, ByPrice and ControlEnabled setters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Cheque.Server;
using ralraRex.Server.Core;

namespace ralraRex.Cheque.Client.Controls
{
    /// <summary>
    /// Строка подбора партии для строки чека: текущая партия (услуга) строки, подобранная новая,
    /// признаки подбора (по товару, по цене, участвует ли строка в подборе), кнопки автоподбора и
    /// ручного выбора, текст ошибок строки.
    /// </summary>
    public class UCChangeLot : UserControl
    {
        private readonly CheckBox chkEnabled = new CheckBox();
        private readonly Label lblOldLot = new Label();
        private readonly Label lblNewLot = new Label();
        private readonly CheckBox chkByGoods = new CheckBox();
        private readonly CheckBox chkByPrice = new CheckBox();
        private readonly Button btnCorrespondance = new Button();
        private readonly Button btnSelect = new Button();
        private readonly Label lblError = new Label();

        public UCChangeLot()
        {
            Size = new Size(900, 44);
            chkEnabled.SetBounds(3, 3, 18, 18);
            // This is set before the handler is attached, so construction raises no
            // ChangeLotEnabledChanged; the gated controls start enabled, which matches this
            // checked state.
            chkEnabled.Checked = true;
            // The gated controls are updated first, so handlers of ChangeLotEnabledChanged already
            // see the new enabled state.
            chkEnabled.CheckedChanged += (sender, e) =>
            {
                UpdateState();
                Raise(ChangeLotEnabledChanged);
            };
            lblOldLot.SetBounds(24, 4, 330, 18);
            lblNewLot.SetBounds(360, 4, 330, 18);
            chkByGoods.Text = "по товару";
            chkByGoods.SetBounds(24, 23, 90, 18);
            chkByGoods.CheckedChanged += (sender, e) => Raise(ByGoodsChanged);
            chkByPrice.Text = "по цене";
            chkByPrice.SetBounds(118, 23, 90, 18);
            chkByPrice.CheckedChanged += (sender, e) => Raise(ByPriceChanged);
            btnCorrespondance.Text = "Подобрать";
            btnCorrespondance.SetBounds(700, 2, 95, 22);
            btnCorrespondance.Click += (sender, e) => Raise(SetCorrespondanceLot);
            btnSelect.Text = "Выбрать...";
            btnSelect.SetBounds(800, 2, 95, 22);
            btnSelect.Click += (sender, e) => Raise(SelectLot);
            lblError.ForeColor = Color.Red;
            lblError.SetBounds(360, 23, 535, 18);
            Controls.AddRange(new Control[] { chkEnabled, lblOldLot, lblNewLot, chkByGoods, chkByPrice, btnCorrespondance, btnSelect, lblError });
        }

        /// <summary>Автоподбор партии для строки.</summary>
        public event EventHandler SetCorrespondanceLot;

        /// <summary>Ручной выбор партии для строки.</summary>
        public event EventHandler SelectLot;

        /// <summary>Показана новая партия (услуга) строки.</summary>
        public event EventHandler NewLotRefreshed;

        public event EventHandler ChangeLotEnabledChanged;

        public event EventHandler ByGoodsChanged;

        public event EventHandler ByPriceChanged;

        public bool ByGoods
        {
            get { return chkByGoods.Checked; }
            set { chkByGoods.Checked = value; }
        }

        public bool ByPrice
        {
            get { return chkByPrice.Checked; }
            set { chkByPrice.Checked = value; }
        }

        /// <summary>Строка участвует в подборе.</summary>
        public bool ControlEnabled
        {
            get { return chkEnabled.Checked; }
            set
            {
                chkEnabled.Checked = value;
                // CheckedChanged fires only when the value actually changes, so this call keeps
                // the gated controls in step even when the same value is assigned again.
                UpdateState();
            }
        }

        /// <summary>Показывает текущую партию (услугу) строки чека.</summary>
        public void RefreshLot(CHEQUE2_ITEM item, LOT_MV lot, SERVICE_4_SALE_MV service)
        {
            lblOldLot.Text = Describe(item, lot, service, "партия не найдена");
        }

        /// <summary>Показывает подобранную для строки партию (услугу).</summary>
        public void RefreshNewLot(CHEQUE2_ITEM item, LOT_MV lot, SERVICE_4_SALE_MV service)
        {
            lblNewLot.Text = Describe(item, lot, service, "не подобрана");
            // NewLotRefreshed is raised only after the label shows the new lot; RefreshLot raises
            // nothing.
            Raise(NewLotRefreshed);
        }

        /// <summary>Ошибки строки (пусто - ошибок нет).</summary>
        public void SetError(string errors)
        {
            // Outer whitespace is trimmed and lines are joined, e.g. "No price\r\nNo stock\r\n"
            // becomes "No price; No stock". Only Environment.NewLine is replaced, so a bare line
            // feed stays.
            lblError.Text = string.IsNullOrEmpty(errors) ? string.Empty : errors.Trim().Replace(Environment.NewLine, "; ");
        }

        /// <summary>
        /// Builds the label text. A lot wins over a service, and the none text is used when both
        /// are null. The quantity and price suffix is added whenever item is not null: QUANTITY 2.5
        /// and PRICE 10 give " (2.5 x 10.00)" with the current culture's decimal separator, since
        /// 0.### drops trailing zeros up to three places.
        /// </summary>
        private static string Describe(CHEQUE2_ITEM item, LOT_MV lot, SERVICE_4_SALE_MV service, string none)
        {
            string quantity = item == null ? string.Empty : string.Format(" ({0:0.###} x {1:0.00})", item.QUANTITY, item.PRICE);
            if (lot != null)
                return string.Format("{0}: {1}, {2}{3}", lot.INTERNAL_BARCODE, lot.GOODS_NAME, lot.SCALE_NAME, quantity);
            if (service != null)
                return string.Format("{0}: {1}{2}", service.INTERNAL_BARCODE, service.NAME, quantity);
            return none + quantity;
        }

        private void UpdateState()
        {
            // Both lot labels and the error text stay enabled; only the matching flags and the two
            // buttons follow the enable box.
            chkByGoods.Enabled = chkByPrice.Enabled = btnCorrespondance.Enabled = btnSelect.Enabled = chkEnabled.Checked;
        }

        private void Raise(EventHandler handler)
        {
            // Events with no subscribers are skipped; the sender is always this control.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
