/*
 * Filter bar for a plugin form, with a contractor picker, a name box, a code box and an "own
 * contractor" checkbox. Initialize stores the host plugin form, and edits in any input call its
 * RefreshForm. GetValues turns the current inputs into a positional parameter list. The checkbox
 * and the picker mirror each other through the cached own-contractor ID. Each of their handlers
 * detaches the other's handler while it writes, so a change never bounces back and forth.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    using ralraRex.CommonEx.Controls;
    using TextBoxEx = ralraRex.MetaData.Core.TextBoxEx;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;

    public class AssortmentPlanFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private MetaComponent _metaComponent = null;

        private IPluginForm _plugin;

        /// <summary>
        /// Cache for GetContractorSelf. Zero means "not loaded yet", so a query that really returns
        /// 0 is run again on every access.
        /// </summary>
        private long _contractorSelf = 0;

        private IContainer components = null;

        private MetaPluginDictionarySelectControl contractorSelect;

        private Label label1;

        private Label label2;

        private TextBoxEx textBox;

        private TextBoxEx txtCode;

        private Label label3;

        private CheckBox chkSelf;

        public AssortmentPlanFilter()
        {
            this.InitializeComponent();
        }

        public long IdContractor
        {
            get { return this.contractorSelect.Id; }
            set { this.contractorSelect.Id = value; }
        }

        public string FilterText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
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
        /// Returns exactly three values in a fixed order: contractor ID, name pattern, code. Empty
        /// text becomes null. For example, name "Asp" with an empty code gives [id, "Asp%", null];
        /// the appended % is the SQL LIKE wildcard, making the name a prefix pattern.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList args = new ArrayList() { this.IdContractor };
            
            string filter = null;
            if (!String.IsNullOrEmpty(this.FilterText))
            {
                filter = this.FilterText + "%";
            }
            args.Add(filter);

            string code = null;
            if (!String.IsNullOrEmpty(this.txtCode.Text))
            {
                code = this.txtCode.Text;
            }
            args.Add(code);

            return args;
        }

        private void contractorSelect_OnValueChanged(object sender, EventArgs e)
        {
            // CheckedChanged is detached while Checked is set, so chkSelf_CheckedChanged does not
            // write back into the picker and trigger a second refresh.
            this.chkSelf.CheckedChanged -= new System.EventHandler(this.chkSelf_CheckedChanged);
            this.chkSelf.Checked = this.contractorSelect.Id == ContractorSelf;
            this.chkSelf.CheckedChanged += new System.EventHandler(this.chkSelf_CheckedChanged);
            RefreshPlugin();
        }
        
        private void RefreshPlugin()
        {
            this._plugin.RefreshForm();
        }

        /// <summary>
        /// Shared by both text boxes. Down moves focus to the host's first grid, and Return
        /// refreshes. Handled = true keeps the key from reaching the box itself.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down)
            {
                e.Handled = true;
                this._plugin.Grid(0).Activate();
            }

            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                this.RefreshPlugin();
            }
        }

        /// <summary>
        /// Also shared by both boxes, so leaving either one refreshes the host even without
        /// pressing Return.
        /// </summary>
        private void textBox_Validated(object sender, EventArgs e)
        {
            this.RefreshPlugin();
        }

        private long ContractorSelf
        {
            get
            {
                // Loaded lazily, the first time the picker or the checkbox needs to compare
                // against it.
                if (this._contractorSelf == 0)
                {
                    this._contractorSelf = GetContractorSelf();
                }
                return this._contractorSelf;
            }
        }

        private static long GetContractorSelf()
        {
            // Runs a parameterless scalar SQL function and converts its result to a long through
            // Utils.GetLong.
            return Utils.GetLong(
                CustomDataService.ExecText(
                "select dbo.fn_const_contractor_self()",
                new SqlParameter[] { }).AsScalar());
        }

        private void chkSelf_CheckedChanged(object sender, EventArgs e)
        {
            this.contractorSelect.ValueChanged -= new EventHandler(this.contractorSelect_OnValueChanged);
            // Checked selects the own contractor and unchecked clears the picker to 0. The
            // picker's ValueChanged handler is detached so it does not reset the checkbox, which
            // is why the refresh is called explicitly below.
            this.contractorSelect.Id = this.chkSelf.Checked ? ContractorSelf : 0;
            this.contractorSelect.ValueChanged += new EventHandler(this.contractorSelect_OnValueChanged);
            this._plugin.RefreshForm();
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.contractorSelect = new MetaPluginDictionarySelectControl();
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox = new TextBoxEx();
            this.txtCode = new TextBoxEx();
            this.label3 = new Label();
            this.chkSelf = new CheckBox();
            this.SuspendLayout();
            // 
            // contractorSelect
            // 
            this.contractorSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.contractorSelect.ELikeTextOption = ELikeTextOption.None;
            this.contractorSelect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            this.contractorSelect.Location = new Point(103, 3);
            this.contractorSelect.Name = "contractorSelect";
            this.contractorSelect.PluginMnemocode = "CONTRACTOR";
            this.contractorSelect.SelectNextControlAfterSelectEntity = false;
            this.contractorSelect.Size = new Size(245, 20);
            this.contractorSelect.TabIndex = 1;
            this.contractorSelect.UseEnterToOpenPlugin = true;
            this.contractorSelect.UseSpaceToOpenPlugin = true;
            this.contractorSelect.ValueChanged += new EventHandler(this.contractorSelect_OnValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(46, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Аптека:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new Size(86, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Наименование:";
            // 
            // textBox
            // 
            this.textBox.Location = new Point(103, 29);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(245, 20);
            this.textBox.TabIndex = 4;
            this.textBox.Validated += new EventHandler(this.textBox_Validated);
            this.textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            // 
            // txtCode
            // 
            this.txtCode.Location = new Point(389, 29);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(109, 20);
            this.txtCode.TabIndex = 6;
            this.txtCode.Validated += new EventHandler(this.textBox_Validated);
            this.txtCode.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(354, 32);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Код:";
            // 
            // chkSelf
            // 
            this.chkSelf.AutoSize = true;
            this.chkSelf.Location = new Point(354, 5);
            this.chkSelf.Name = "chkSelf";
            this.chkSelf.Size = new Size(43, 17);
            this.chkSelf.TabIndex = 2;
            this.chkSelf.TabStop = false;
            this.chkSelf.Text = "Мы";
            this.chkSelf.UseVisualStyleBackColor = true;
            this.chkSelf.CheckedChanged += new EventHandler(this.chkSelf_CheckedChanged);
            // 
            // AssortmentPlanFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkSelf);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.contractorSelect);
            this.Controls.Add(this.textBox);
            this.Name = "AssortmentPlanFilter";
            this.Size = new Size(509, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
