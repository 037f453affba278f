/*
 * Filter bar for a plugin form with a name box and a checkbox for including entries from the other
 * network. GetValues returns two positional values: a LIKE-style name pattern (or null) and the
 * checkbox state as "1" or "0". Pressing Enter in the name box or toggling the checkbox refreshes
 * the host form set by Initialize. On Load, the checkbox takes its state, visibility and enabled
 * flag from the replication settings without triggering a refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ReplicationInfo;

namespace ralraRex.Dictionary.Client.MetaUser.Filter
{

	public class MetaUserFilterComponent : UserControl, IDataSourceFilterValues, IPluginComponent
	{
        private MetaComponent _metaComponent;
		private IContainer components;
		private CheckBox chkShowAlienNetwork;
		private Label label1;
		private TextBox tbNameFilter;

		public IPluginForm PluginForm { get; set; }

		public string FilterText
		{
			get
			{
				return tbNameFilter.Text;
			}
			set
			{
				tbNameFilter.Text = value;
			}
		}

        public bool IsShowAlienNetwork
        {
            get
            {
                return chkShowAlienNetwork.Checked;
            }
            set
            {
                chkShowAlienNetwork.Checked = value;
            }
        }

		public MetaUserFilterComponent()
		{
			this.InitializeComponent();
		}

        public Control Control
        {
            get
            {
                return this;
            }
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return _metaComponent;
            }
        }

		/// <summary>
		/// Element order is fixed: the name pattern, then the flag. For example, "abc" with the box
		/// checked gives ["%abc%", "1"]. An empty name with the box unchecked gives [null, "0"].
		/// </summary>
		public ArrayList GetValues(MetaFilter metaFilter)
		{
			return new ArrayList
			{
				this.FilterText.Length > 0 ? "%" + this.FilterText + "%" : null,
				String.Format("{0}", this.IsShowAlienNetwork ? 1 : 0)
			};
		}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
            this.PluginForm = pluginForm;
            this._metaComponent = metaComponent;
		}

        public void EditParameters(MetaComponent metaComponent)
        {

        }

        public void RefreshData()
        {
        }

		public void RefreshPlugin()
		{
			if (this.PluginForm == null)
            {
				return;
            }

			((PluginFormView) this.PluginForm).RefreshForm(false);
		}


        private void chkShowAlienNetwork_CheckedChanged(object sender, EventArgs e)
        {
            this.RefreshPlugin();
        }

        private void tbNameFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Marks Enter as handled before the refresh so the text box does not also process
                // the key.
                e.SuppressKeyPress = true;
                this.RefreshPlugin();
            }
        }

        private void MetaUserFilterComponent_Load(object sender, EventArgs e)
		{
            // The handler is detached so this programmatic assignment does not refresh the form
            // during load. It is reattached right after so user clicks still refresh.
            this.chkShowAlienNetwork.CheckedChanged -= new EventHandler(this.chkShowAlienNetwork_CheckedChanged);
			this.chkShowAlienNetwork.Checked = ReplicationInfo.IsReplConfigSelfIsCenter();
            this.chkShowAlienNetwork.CheckedChanged += new EventHandler(this.chkShowAlienNetwork_CheckedChanged);
            // The checkbox is shown only when a replication network is in use, and can be toggled
            // only when its plugin is enabled.
            this.chkShowAlienNetwork.Visible = ReplicationInfo.IsUseReplicationNetwork();
            this.chkShowAlienNetwork.Enabled = ReplicationInfo.IsReplicationNetworkPluginEnabled();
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Checked is set to true here before the handler is attached, so it fires nothing; the
        /// Load handler later replaces this default.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShowAlienNetwork = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbNameFilter = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkShowAlienNetwork
            // 
            this.chkShowAlienNetwork.AutoSize = true;
            this.chkShowAlienNetwork.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkShowAlienNetwork.Checked = true;
            this.chkShowAlienNetwork.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowAlienNetwork.Location = new System.Drawing.Point(334, 10);
            this.chkShowAlienNetwork.Name = "chkShowAlienNetwork";
            this.chkShowAlienNetwork.Size = new System.Drawing.Size(163, 17);
            this.chkShowAlienNetwork.TabIndex = 9;
            this.chkShowAlienNetwork.TabStop = false;
            this.chkShowAlienNetwork.Text = "Показывать из чужой сети";
            this.chkShowAlienNetwork.UseVisualStyleBackColor = true;
            this.chkShowAlienNetwork.CheckedChanged += new System.EventHandler(this.chkShowAlienNetwork_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Наименование:";
            // 
            // tbNameFilter
            // 
            this.tbNameFilter.Location = new System.Drawing.Point(96, 7);
            this.tbNameFilter.Name = "tbNameFilter";
            this.tbNameFilter.Size = new System.Drawing.Size(232, 20);
            this.tbNameFilter.TabIndex = 8;
            this.tbNameFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNameFilter_KeyDown);
            // 
            // MetaUserFilterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkShowAlienNetwork);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbNameFilter);
            this.Name = "MetaUserFilterComponent";
            this.Size = new System.Drawing.Size(500, 32);
            this.Load += new System.EventHandler(this.MetaUserFilterComponent_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
