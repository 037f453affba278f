/*
 * Collects the filter values for the base plan's data view: a name from one box, a code from
 * another, and a set of goods ids handed in through SetGoods. The host form reads them through
 * GetValues. Pressing Enter in either box, or leaving it, asks the host stored by Initialize to
 * refresh, and Down moves focus to the host's first grid. The goods set stays until SetGoods is
 * called again or the user presses the clear button, which also refreshes.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using TextBoxEx = ralraRex.MetaData.Core.TextBoxEx;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Filter panel of the base plan's data view: name pattern, code, and the goods just added in
    /// one batch (SetGoods), until the user clears that list.
    /// </summary>
    public class BAPFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Kept from Initialize and handed back by MetaComponent; null until Initialize runs.
        /// </summary>
        private MetaComponent _metaComponent = null;

        /// <summary>
        /// Host form; RefreshPlugin does nothing while this is still null.
        /// </summary>
        private IPluginForm _plugin;

        /// <summary>
        /// Ids from the last SetGoods, refilled in place; an empty list means GetValues sends no
        /// goods narrowing.
        /// </summary>
        private readonly List<long> _goods = new List<long>();

        private IContainer components = null;

        private Label label2;

        private TextBoxEx textBox;

        private TextBoxEx txtCode;

        private Label label3;

        private Label lGoods;

        private Button bClearGoods;

        public BAPFilter()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The raw name text; GetValues adds the trailing "%" itself, so callers set the plain
        /// name.
        /// </summary>
        public string FilterText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// Narrows the view to the given goods; an empty list or null removes the narrowing. The
        /// caller refreshes the grid.
        /// </summary>
        public void SetGoods(List<long> goodsIds)
        {
            // Cleared first so each call replaces the previous set instead of adding to it.
            _goods.Clear();
            if (goodsIds != null)
                _goods.AddRange(goodsIds);
            // The label and the clear button appear only while the set is non-empty; e.g. ids {5,
            // 7} show a count of 2 and the button, and null hides both.
            lGoods.Text = _goods.Count == 0 ? string.Empty : string.Format("Отобрано товаров: {0}", _goods.Count);
            lGoods.Visible = bClearGoods.Visible = _goods.Count > 0;
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this._metaComponent = metaComponent;
            this._plugin = pluginForm;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return _metaComponent; }
        }

        /// <summary>
        /// Order is fixed: name pattern, code, goods ids (comma-separated). An unused field is
        /// null.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // Example: name "Asp", code empty, goods {5, 7} give {"Asp%", null, "5,7"}.
            ArrayList args = new ArrayList();
            args.Add(String.IsNullOrEmpty(this.FilterText) ? null : this.FilterText + "%");
            args.Add(String.IsNullOrEmpty(this.txtCode.Text) ? null : this.txtCode.Text);
            args.Add(_goods.Count == 0 ? null : string.Join(",", _goods));
            return args;
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        /// <summary>
        /// Shared by Enter, leaving a box and the clear button, so a refresh before Initialize is
        /// skipped rather than failing.
        /// </summary>
        private void RefreshPlugin()
        {
            if (this._plugin != null)
                this._plugin.RefreshForm();
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled so the box itself does not act on the key once focus has gone to the
            // grid.
            if (e.KeyData == Keys.Down)
            {
                e.Handled = true;
                this._plugin.Grid(0).Activate();
            }

            // Enter refreshes without leaving the box; leaving it does the same through Validated.
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                this.RefreshPlugin();
            }
        }

        /// <summary>
        /// Wired to both text boxes, so leaving either the name or the code box refreshes.
        /// </summary>
        private void textBox_Validated(object sender, EventArgs e)
        {
            this.RefreshPlugin();
        }

        private void bClearGoods_Click(object sender, EventArgs e)
        {
            // Emptied before the refresh so that GetValues already sends null for the goods.
            SetGoods(null);
            this.RefreshPlugin();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes share one KeyDown and one Validated handler; the goods label and clear
        /// button start hidden until SetGoods receives ids.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox = new TextBoxEx();
            this.txtCode = new TextBoxEx();
            this.label3 = new Label();
            this.lGoods = new Label();
            this.bClearGoods = new Button();
            this.SuspendLayout();

            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 6);
            this.label2.Text = "Наименование:";

            this.textBox.Location = new Point(103, 3);
            this.textBox.Size = new Size(245, 20);
            this.textBox.TabIndex = 1;
            this.textBox.Validated += new EventHandler(this.textBox_Validated);
            this.textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);

            this.label3.AutoSize = true;
            this.label3.Location = new Point(354, 6);
            this.label3.Text = "Код:";

            this.txtCode.Location = new Point(389, 3);
            this.txtCode.Size = new Size(109, 20);
            this.txtCode.TabIndex = 2;
            this.txtCode.Validated += new EventHandler(this.textBox_Validated);
            this.txtCode.KeyDown += new KeyEventHandler(this.textBox_KeyDown);

            this.lGoods.AutoSize = true;
            this.lGoods.Location = new Point(3, 32);
            this.lGoods.Visible = false;

            this.bClearGoods.Location = new Point(389, 27);
            this.bClearGoods.Size = new Size(109, 23);
            this.bClearGoods.TabIndex = 3;
            this.bClearGoods.Text = "Показать все";
            this.bClearGoods.Visible = false;
            this.bClearGoods.Click += new EventHandler(this.bClearGoods_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lGoods);
            this.Controls.Add(this.bClearGoods);
            this.Name = "BAPFilter";
            this.Size = new Size(509, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
