/*
 * A Windows Forms filter bar that hands a plugin form four values (contractor text, store text and
 * two check-box flags) and asks that form to refresh. Enter in either text box refreshes the form,
 * and Down activates its first grid. The chkByEntry flag is read from a per-user XML file on Load
 * and written there when the parent form closes, but only while the plugin's SaveSettings is on.
 * Initialize must run before Load or any input event, because every handler calls pluginForm.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.IO;
using System.Xml;

namespace ralraRex.Dictionary.Client.Store
{
	public class UCStoreFilter2 : UCStoreFilter, IPluginComponent, ralraRex.MetaData.Core.IDataSourceFilterValues, ralraRex.CommonEx.Controls.IStoreContractorFilter
	{
		private ralraRex.MetaData.Core.IPluginForm pluginForm;
		private MetaComponent metaComponent;

		/// <summary>
		/// True only while Load runs, so that setting chkByEntry from saved settings does not
		/// trigger a refresh.
		/// </summary>
		private bool init;
		/// <summary>
		/// Set by SetIsByEntry so that a caller's value wins over the value saved in the settings
		/// file.
		/// </summary>
		private bool explicitSetting;

		private IContainer components;
		private CheckBox chkByEntry;
		private TextBox tbContractor;
		private TextBox tbStore;
		private Label label1;
		private Label label2;
		private CheckBox chkSelf;

		public UCStoreFilter2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
		}
				
		#region IPluginComponent Members

		public void RefreshData()
		{
		}

		public void Initialize(ralraRex.MetaData.Core.IPluginForm pluginForm, MetaComponent metaComponent)
		{
			this.pluginForm = pluginForm;
			this.metaComponent = metaComponent;
		}

		public void EditParameters(MetaComponent metaComponent)
		{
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
				return metaComponent;
			}
		}

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			// Consumers read these by position: contractor, store, by-entry, self.
			return new ArrayList { tbContractor.Text, tbStore.Text, chkByEntry.Checked, chkSelf.Checked};
		}
		#endregion

		public override bool IsSelf
		{
			get
			{
				return chkSelf.Checked;
			}
			set
			{
				chkSelf.Checked = value;
			}
		}

		public bool IsSelfEnabled
		{
			get
			{
				return chkSelf.Enabled;
			}
			set
			{
				chkSelf.Enabled = value;
			}
		}

		public bool UseMinDate
		{
			get
			{
				return false;
			}
		}

		private void tbContractor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}

			if (e.KeyData == Keys.Return)
			{
				e.SuppressKeyPress = true;
				pluginForm.RefreshForm();
				// After the refresh, focus moves forward in tab order from the contractor box and
				// wraps around at the end.
				SelectNextControl(tbContractor, true, true, true, false);
			}
			else if (e.KeyData == Keys.Down)
			{
				e.SuppressKeyPress = true;
				pluginForm.Grid(0).Activate();
			}	
		}

		private void tbStore_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}

			if (e.KeyData == Keys.Return)
			{
				e.SuppressKeyPress = true;
				pluginForm.RefreshForm();
			}
			else if (e.KeyData == Keys.Down)
			{
				e.SuppressKeyPress = true;
				pluginForm.Grid(0).Activate();
			}
		}

		private void chkByEntry_CheckedChanged(object sender, EventArgs e)
		{
			// Skips the refresh while Load applies saved settings.
			if (init)
			{
				return;
			}
			pluginForm.RefreshForm();
		}

		private void UCStoreFilter2_Load(object sender, EventArgs e)
		{
			try
			{
				init = true;

				// FindForm returns null before the control is placed on a form; settings are then
				// never saved.
				var parentForm = FindForm();
				if (parentForm != null)
				{
					parentForm.FormClosed += OnParentFormClosed;
				}

				if (pluginForm.MetaPlugin.SaveSettings)
				{
					LoadSettings();
				}
			}
			finally
			{
				init = false;
			}
		}

		private void OnParentFormClosed(object sender, FormClosedEventArgs e)
		{
			if (pluginForm.MetaPlugin.SaveSettings)
			{
				SaveSettings();
			}
		}

		private string SettingsFile
		{
			get
			{
				// Plugin Id 5 with SettingsName "A" gives "5_A". The cast throws if pluginForm is
				// not a PluginFormView.
				var name = string.Format("{0}_{1}", pluginForm.MetaPlugin.Id, ((PluginFormView)pluginForm).SettingsName);
				return Utils.ConfigFile(SecurityContextEx.Context.User, name);
			}
		}

		private void LoadSettings()
		{
			if (!File.Exists(SettingsFile))
			{
				return;
			}

			var doc = new XmlDocument();
			doc.Load(SettingsFile);

			var xml = doc.SelectSingleNode("xml");

			// Calls SetIsByEntry made before Load keep their value, and false is passed as the
			// fallback.
			if (!explicitSetting)
				chkByEntry.Checked = Utils.GetBool(xml, "ByEntry", false);
		}

		private void SaveSettings()
		{
			var doc = new XmlDocument();
			var xml = Utils.AddNode(doc, "xml", null);

			// The flag is stored as 1 or 0.
			Utils.AddNode(xml, "ByEntry", (chkByEntry.Checked) ? 1 : 0);

			doc.Save(SettingsFile);
		}

		private void chkSelf_CheckedChanged(object sender, EventArgs e)
		{
			if (chkSelf.Checked)
			{
				// The handler is detached so that clearing the text does not run
				// tbContractor_TextChanged, which would uncheck chkSelf again.
				tbContractor.TextChanged -= tbContractor_TextChanged;
				tbContractor.Text = string.Empty;
				tbContractor.TextChanged += tbContractor_TextChanged;
			}

			// IsUpdating comes from the base class and holds the refresh back while it is set.
			if (!IsUpdating)
				pluginForm.RefreshForm();
		}

		protected override void RefreshList()
		{
			pluginForm.RefreshForm();
		}

		private void tbContractor_TextChanged(object sender, EventArgs e)
		{
			// While chkSelf is disabled, typing leaves its state alone.
			if (!chkSelf.Enabled)
				return;

			// The handler is detached so that unchecking here does not refresh the form on every
			// keystroke.
			chkSelf.CheckedChanged -= chkSelf_CheckedChanged;
			chkSelf.Checked = false;
			chkSelf.CheckedChanged += chkSelf_CheckedChanged;
		}

		public void SetContractorName(string value)
		{
			tbContractor.Text = value;
		}

		public void SetStoreName(string value)
		{
			tbStore.Text = value;
		}

		public void SetIsByEntry(bool value)
		{
			// This must be set before Load to take effect over the saved value.
			explicitSetting = true;
			chkByEntry.Checked = value;
		}

		public void SetIsBySelf(bool value)
		{
			chkSelf.Checked = value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.chkByEntry = new System.Windows.Forms.CheckBox();
			this.tbContractor = new System.Windows.Forms.TextBox();
			this.tbStore = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chkSelf = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkByEntry
			// 
			this.chkByEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkByEntry.AutoSize = true;
			this.chkByEntry.Location = new System.Drawing.Point(458, 27);
			this.chkByEntry.Name = "chkByEntry";
			this.chkByEntry.Size = new System.Drawing.Size(100, 17);
			this.chkByEntry.TabIndex = 5;
			this.chkByEntry.TabStop = false;
			this.chkByEntry.Text = "По вхождению";
			this.chkByEntry.UseVisualStyleBackColor = true;
			this.chkByEntry.CheckedChanged += new System.EventHandler(this.chkByEntry_CheckedChanged);
			// 
			// tbContractor
			// 
			this.tbContractor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbContractor.Location = new System.Drawing.Point(104, 1);
			this.tbContractor.Name = "tbContractor";
			this.tbContractor.Size = new System.Drawing.Size(204, 20);
			this.tbContractor.TabIndex = 2;
			this.tbContractor.TextChanged += new System.EventHandler(this.tbContractor_TextChanged);
			this.tbContractor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbContractor_KeyDown);
			// 
			// tbStore
			// 
			this.tbStore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbStore.Location = new System.Drawing.Point(361, 1);
			this.tbStore.Name = "tbStore";
			this.tbStore.Size = new System.Drawing.Size(197, 20);
			this.tbStore.TabIndex = 4;
			this.tbStore.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbStore_KeyDown);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Аптека:";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(314, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Склад:";
			// 
			// chkSelf
			// 
			this.chkSelf.AutoSize = true;
			this.chkSelf.Location = new System.Drawing.Point(55, 3);
			this.chkSelf.Name = "chkSelf";
			this.chkSelf.Size = new System.Drawing.Size(43, 17);
			this.chkSelf.TabIndex = 1;
			this.chkSelf.TabStop = false;
			this.chkSelf.Text = "Мы";
			this.chkSelf.UseVisualStyleBackColor = true;
			this.chkSelf.CheckedChanged += new System.EventHandler(this.chkSelf_CheckedChanged);
			// 
			// UCStoreFilter2
			// 
			this.Controls.Add(this.chkSelf);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbStore);
			this.Controls.Add(this.tbContractor);
			this.Controls.Add(this.chkByEntry);
			this.MinimumSize = new System.Drawing.Size(562, 46);
			this.Name = "UCStoreFilter2";
			this.Size = new System.Drawing.Size(562, 46);
			this.Load += new System.EventHandler(this.UCStoreFilter2_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
