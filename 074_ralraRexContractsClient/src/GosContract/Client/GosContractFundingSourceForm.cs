/*
 * An edit dialog for one funding-source record, built on BaseForm. Object2Control copies the
 * record's Name into the text box, and Control2Object copies it back. Both cast the argument to
 * GosContractFundingSource, so any other type throws InvalidCastException. Validation is handed to
 * the inherited _controller, which must be a GosContractFundingSourceController or the cast fails.
 * Pressing Enter in the name box moves focus onward instead of confirming the dialog.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractFundingSourceForm : BaseForm, IBaseFormMethods
    {
        #region private fields

        private IContainer components = null;
        private Label label1;
        private TextBox tbName;

        #endregion [private fields]

        #region constructor(s)

        public GosContractFundingSourceForm()
        {
            InitializeComponent();
        }

        #endregion [constructor(s)]


        #region IBaseFormMethods Members

        public void Object2Control(IBusinessObject editObject)
        {
            GosContractFundingSource obj = (GosContractFundingSource)editObject;

            this.tbName.Text = obj.Name;
        }

        public void SetControlsState(bool canModify)
        {
            
        }

        public void Control2Object(IBusinessObject editObject)
        {
            GosContractFundingSource obj = (GosContractFundingSource)editObject;

            // The text is stored as typed, with no trimming; the MaxLength of 255 on the box caps
            // its length.
            obj.Name = this.tbName.Text;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((GosContractFundingSourceController)_controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            // The same fixed caption is used as the window title.
            get { return "Источник финансирования для ГК"; }
        }

        #endregion [IBaseFormMethods Members]


        private void tbName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled) return;
            if (e.KeyData == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                // Moves focus to the next tab stop after the name box, including nested controls,
                // and wraps to the first one after the last.
                this.SelectNextControl(tbName, true, true, true, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 32);
            this.pBottom.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование:";
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new System.Drawing.Point(104, 6);
            this.tbName.MaxLength = 255;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(367, 20);
            this.tbName.TabIndex = 1;
            this.tbName.KeyDown += new KeyEventHandler(this.tbName_KeyDown);
            // 
            // GosContractFundingSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 61);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.Name = "GosContractFundingSourceForm";
            this.Text = "Источник финансирования для ГК";
            this.Controls.SetChildIndex(this.tbName, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
