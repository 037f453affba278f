/*
 * A WinForms filter panel that holds a name text and a show-deleted flag for a funding-source list
 * and passes them to a host plugin form. Initialize stores the host form and the meta component.
 * Ticking the checkbox, or pressing Enter in the name box, asks the host to refresh. The host then
 * reads the filter back through GetValues, which serializes a new values object built from the two
 * controls. The Filter setter pushes values into the controls, and a null value clears both.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractFundingSourceFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        #region private fields

        /// <summary>
        /// The host form; it stays null until Initialize runs, and RefreshGrid does nothing while
        /// it is null.
        /// </summary>
        private IPluginForm _pluginForm;
        /// <summary>
        /// Returned unchanged by the MetaComponent property; it is set only in Initialize.
        /// </summary>
        private MetaComponent _metaComponent;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox tbName;
        private CheckBox chkShowDeleted;

        #endregion [private fields]

        #region constructor(s)

        public GosContractFundingSourceFilter()
        {
            InitializeComponent();
        }

        #endregion [constructor(s)]


        #region IPluginControl methods

        public void RefreshData()
        {
            //Empty
        }

        /// <summary>
        /// Store references, perform any custom initialization.
        /// </summary>
        /// <param name="pluginForm"></param>
        /// <param name="metaComponent"></param>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this._pluginForm = pluginForm;
            this._metaComponent = metaComponent;
        }

        /// <summary>
        /// Edit any user-editable parameters (like connection strings) and provide functionality to store them back in the MetaComponent.
        /// </summary>
        /// <param name="metaComponent"></param>
        public void EditParameters(MetaComponent metaComponent)
        {
            //No editable parameters
        }

        #endregion [IPluginControl methods]


        #region IPluginComponent Members

        /// <summary>
        /// Возвращаем наше представление фильтра.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return this._metaComponent; }
        }


        public GosContractFundingSourceFilterValues Filter
        {
            set
            {
                // A null value empties the name box instead of throwing.
                tbName.Text = value == null ? string.Empty : value.Name;
                // If this changes the checkbox state, CheckedChanged fires and the host is
                // refreshed, provided Initialize has already run.
                chkShowDeleted.Checked = value != null && value.ShowDeleted;
            }
            get
            {
                // A new object is built from the controls on every read. Changing the returned
                // object does not change the controls; assign it back through the setter to do
                // that.
                return new GosContractFundingSourceFilterValues
                {
                    Name = tbName.Text,
                    ShowDeleted = chkShowDeleted.Checked
                };
            }
        }

        /// <summary>
        /// metaFilter is not read. The list always has exactly one entry: the XML text of the
        /// current filter.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var list = new ArrayList();
            list.Add(ObjectXmlSerializer.ToXml(this.Filter).InnerXml);
            return list;
        }

        #endregion [IPluginComponent Members]

        private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            // The refresh runs on every check change, including changes made by the Filter setter.
            this.RefreshGrid();
        }

        /// <summary>
        /// Обновление данных в сетке.
        /// </summary>
        private void RefreshGrid()
        {
            if (this._pluginForm == null) return;
            this._pluginForm.RefreshForm();
        }

        /// <summary>
        /// The value is fixed at false.
        /// </summary>
        public bool UseMinDate
        {
            get { return false; }
        }

        private void tbName_KeyDown(object sender, KeyEventArgs e)
        {
            // A key already handled by another handler is left alone.
            if (e.Handled) return;
            // KeyData includes modifiers, so only a bare Enter matches; Shift+Enter or Ctrl+Enter
            // do not refresh.
            if (e.KeyData == Keys.Enter)
            {
                // This stops the Enter character from reaching the text box as a key press.
                e.SuppressKeyPress = true;
                this.RefreshGrid();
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
            this.chkShowDeleted = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование:";
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(95, 3);
            this.tbName.MaxLength = 255;
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(277, 20);
            this.tbName.TabIndex = 1;
            this.tbName.KeyDown += new KeyEventHandler(this.tbName_KeyDown);
            // 
            // chkShowDeleted
            // 
            this.chkShowDeleted.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkShowDeleted.AutoSize = true;
            this.chkShowDeleted.Location = new Point(378, 5);
            this.chkShowDeleted.Name = "chkShowDeleted";
            this.chkShowDeleted.Size = new Size(147, 17);
            this.chkShowDeleted.TabIndex = 2;
            this.chkShowDeleted.Text = "Показывать удаленные";
            this.chkShowDeleted.UseVisualStyleBackColor = true;
            this.chkShowDeleted.CheckedChanged += new EventHandler(this.chkShowDeleted_CheckedChanged);
            // 
            // GosContractFundingSourceFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkShowDeleted);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);
            this.Name = "GosContractFundingSourceFilter";
            this.Size = new Size(528, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
