/*
 * A filter panel for a plugin form. It holds a producer-name edit box and a checkbox for deleted
 * rows, and GetValues turns their state into one SQL condition string. The key and button handlers
 * ask the host form to refresh, so the condition is rebuilt from the controls on each refresh. On
 * load, a preset Filter value is copied into the edit box before the first refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Controls.NewControls;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    public class ProducerPluginPanel : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private MetaComponent metaComponent;
        private IPluginForm pluginForm;
        private IContainer components;
        private Label label1;
        private ralraRexSelectEdit txtProducerSelect;
        private CheckBox checkShowDeleted;
        private string filter = string.Empty;

		#region Свойства
		public ralraRex.MetaData.Core.MetaComponent MetaComponent
		{
			get { return metaComponent; }
			set { metaComponent = value; }
		}
		#endregion

		public ProducerPluginPanel()
        {
            InitializeComponent();
        }

        #region Реализация IPluginComponent
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.PluginForm = pluginForm;
            this.MetaComponent = metaComponent;
			RefreshData();
        }

		/// <summary>
		/// Returns a one-element list holding the condition; metaFilter is not used. Single quotes
		/// in the text are doubled to keep it inside the literal. For example, O'Neil with the box
		/// unchecked gives " NAME LIKE '%O''Neil%' AND DATE_DELETED IS NULL", while empty text with
		/// the box checked gives an empty string.
		/// </summary>
		public ArrayList GetValues(ralraRex.MetaData.Core.MetaFilter metaFilter)
        {
            ArrayList ret = new ArrayList();
            string result = string.Empty;
            if ((txtProducerSelect != null) && !String.IsNullOrEmpty(txtProducerSelect.Text))
            {
                result = String.Format(" NAME LIKE '%{0}%'", txtProducerSelect.Text.Replace("'", "''"));
            }
            // AND is added only when a name condition already comes before it.
            if (!checkShowDeleted.Checked)
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " AND";
                }
                result += " DATE_DELETED IS NULL";
            }
            ret.Add(result);
            return ret;
        }

		private void OnRefresh()
        {
            if (PluginForm != null)
            {
                PluginForm.RefreshForm();
            }
        }

        private void ProducerPluginPanel_Load(object sender, EventArgs e)
        {
            // Filter starts as an empty string, not null, so this branch runs on every load unless
            // Filter was set to null.
            if (this.Filter != null)
            {
                this.txtProducerSelect.Value = this.Filter;
                OnRefresh();
            }
        }
        #endregion

        #region реализация IPluginComponent

        public void EditParameters(ralraRex.MetaData.Core.MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        #endregion

        #region свойства

        public string Filter
		{
			get { return filter; }
			set { filter = value;}
		}

        public IPluginForm PluginForm
		{
			get { return pluginForm; }
			set { pluginForm = value;}
		}

        public Control Control
			=> this;

        #endregion
        
        private void txtProducerSelect_CloseButtonClick(object sender, EventArgs e)
        {
            if (PluginForm != null)
            {
                // Clearing happens only when a host form exists, so the refresh that follows
                // builds its condition without a name.
                txtProducerSelect.Clear();
                PluginForm.RefreshForm();
            }
        }

        private void txtProducerSelect_SelectButtonClick(object sender, EventArgs e)
        {
            OnRefresh();
        }

        private void txtProducerSelect_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    OnRefresh();
                    // Enter refreshes and then moves focus to the first grid, while Down moves
                    // focus without refreshing. The key is marked handled only when a grid was
                    // found.
                    if ((pluginForm != null) && (pluginForm.Grid(0) != null))
                    {
                        pluginForm.Grid(0).Activate();
                        e.Handled = true;
                    }
                    break;
                case Keys.Down:
                    if ((pluginForm != null) && (pluginForm.Grid(0) != null))
                    {
                        pluginForm.Grid(0).Activate();
                        e.Handled = true;
                    }
                    break;
            }
        }

        public bool UseMinDate
        {
            get
            {
                return false;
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

        /// <summary>
        /// The handlers above are wired here, so they take effect only after the constructor calls
        /// this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.txtProducerSelect = new ralraRexSelectEdit(this.components);
            this.checkShowDeleted = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(86, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Производитель";
            // 
            // txtProducerSelect
            // 
            this.txtProducerSelect.BackColor = SystemColors.Window;
            this.txtProducerSelect.CloseButtonShortcut = Keys.None;
            this.txtProducerSelect.DataMember = null;
            this.txtProducerSelect.DataMemberId = null;
            this.txtProducerSelect.EnterMoveNextControl = true;
            this.txtProducerSelect.Location = new Point(105, 3);
            this.txtProducerSelect.Name = "txtProducerSelect";
            this.txtProducerSelect.NumericOnly = false;
            this.txtProducerSelect.SelectButtonShortcut = Keys.None;
            this.txtProducerSelect.Size = new Size(201, 20);
            this.txtProducerSelect.TabIndex = 2;
            this.txtProducerSelect.Value = "";
            this.txtProducerSelect.ValueId = 0L;
            this.txtProducerSelect.SelectButtonClick += new EventHandler(this.txtProducerSelect_SelectButtonClick);
            this.txtProducerSelect.CloseButtonClick += new EventHandler(this.txtProducerSelect_CloseButtonClick);
            this.txtProducerSelect.KeyDown += new KeyEventHandler(this.txtProducerSelect_KeyDown);
            // 
            // checkShowDeleted
            // 
            this.checkShowDeleted.AutoSize = true;
            this.checkShowDeleted.Location = new Point(312, 5);
            this.checkShowDeleted.Name = "checkShowDeleted";
            this.checkShowDeleted.Size = new Size(84, 17);
            this.checkShowDeleted.TabIndex = 3;
            this.checkShowDeleted.Text = "Удаленные";
            this.checkShowDeleted.UseVisualStyleBackColor = true;
            // 
            // ProducerPluginPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkShowDeleted);
            this.Controls.Add(this.txtProducerSelect);
            this.Controls.Add(this.label1);
            this.Name = "ProducerPluginPanel";
            this.Size = new Size(410, 28);
            this.Load += new EventHandler(this.ProducerPluginPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
