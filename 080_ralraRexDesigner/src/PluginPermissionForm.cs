/*
 * Loads a plugin's metadata and hands it to a permission-editing control. On save it turns the
 * edited permissions into an XML string and passes it to the security provider for this plugin.
 * Initialize must run before the user can save, because the save handler relies on the plugin id
 * stored there. The two toolbar buttons switch every permission on or off through the same
 * control.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer {
	public class PluginPermissionForm : Form {
		private UCPluginPermission ucPermission1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string pluginId;
		private UCButtonsPanel ucButtonsPanel;
		private ToolStrip toolStrip1;
		private ToolStripButton stripButtonAllowAll;
		private ToolStripButton toolStripRevokeAll;

		public PluginPermissionForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Returns early in design mode, so neither the plugin id nor the control gets set there.
		/// </summary>
		public void Initialize(string pluginId) {
			if (DesignMode)
				return;

			this.pluginId = pluginId;
			
			var plugin = AppManager.MetaStoreBl.Load(pluginId, typeof(MetaPlugin)) as MetaPlugin;
			// The window title is built from the loaded plugin's name.
			Text = string.Format("Настройка прав доступа: {0}",plugin.Name);

			ucPermission1.Initialize(plugin);
		}

		/// <summary>
		/// Builds one root "xml" element with a "ROW" child for each edited permission, each filled
		/// by Permission.ToXml. It then saves the whole string under the stored plugin id and
		/// closes the form. An empty list still saves a root with no rows.
		/// </summary>
		private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e) {
			var xmlDoc = new XmlDocument();
			var node = Utils.AddNode(xmlDoc, "xml", null);
			List<Permission> list = ucPermission1.EditValue();
			foreach (Permission permission in list) {
				var node2 = Utils.AddNode(node, "ROW", null);
				permission.ToXml(node2);
			}

			SecurityContextEx.Context.SecurityProvider.SavePermissions(pluginId, xmlDoc.InnerXml);

			Close();
		}

		private void stripButtonRevokeAll_Click(object sender, EventArgs e) {
			// Passes null with false, the action the toolbar labels as turning all off.
			ucPermission1.SetPermission(null, false);
		}

		private void stripButtonAllowAll_Click(object sender, EventArgs e) {
			// Same call with true, labelled as turning all on.
			ucPermission1.SetPermission(null, true);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginPermissionForm));
			ucButtonsPanel = new UCButtonsPanel();
			toolStrip1 = new ToolStrip();
			toolStripRevokeAll = new ToolStripButton();
			stripButtonAllowAll = new ToolStripButton();
			ucPermission1 = new UCPluginPermission();
			toolStrip1.SuspendLayout();
			SuspendLayout();
			// 
			// ucButtonsPanel
			// 
			ucButtonsPanel.Dock = DockStyle.Bottom;
			ucButtonsPanel.Location = new System.Drawing.Point(0, 568);
			ucButtonsPanel.Name = "ucButtonsPanel";
			ucButtonsPanel.Size = new System.Drawing.Size(900, 32);
			ucButtonsPanel.TabIndex = 5;
			ucButtonsPanel.TextButton1 = "&Сохранить";
			ucButtonsPanel.TextButton2 = "&Отменить";
			ucButtonsPanel.ButtonOkClick += new EventHandler(ucButtonsPanel_ButtonOkClick);
			// 
			// toolStrip1
			// 
			toolStrip1.Items.AddRange(new ToolStripItem[] {
            toolStripRevokeAll,
            stripButtonAllowAll});
			toolStrip1.Location = new System.Drawing.Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new System.Drawing.Size(900, 25);
			toolStrip1.TabIndex = 6;
			toolStrip1.Text = "toolStrip1";
			// 
			// toolStripRevokeAll
			// 
			toolStripRevokeAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStripRevokeAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRevokeAll.Image")));
			toolStripRevokeAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripRevokeAll.Name = "toolStripRevokeAll";
			toolStripRevokeAll.Size = new System.Drawing.Size(96, 22);
			toolStripRevokeAll.Text = "Выключить все";
			toolStripRevokeAll.Click += new EventHandler(stripButtonRevokeAll_Click);
			// 
			// stripButtonAllowAll
			// 
			stripButtonAllowAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
			stripButtonAllowAll.Image = ((System.Drawing.Image)(resources.GetObject("stripButtonAllowAll.Image")));
			stripButtonAllowAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			stripButtonAllowAll.Name = "stripButtonAllowAll";
			stripButtonAllowAll.Size = new System.Drawing.Size(87, 22);
			stripButtonAllowAll.Text = "Включить все";
			stripButtonAllowAll.Click += new EventHandler(stripButtonAllowAll_Click);
			// 
			// ucPermission1
			// 
			ucPermission1.Dock = DockStyle.Fill;
			ucPermission1.Location = new System.Drawing.Point(0, 25);
			ucPermission1.Name = "ucPermission1";
			ucPermission1.Size = new System.Drawing.Size(900, 543);
			ucPermission1.TabIndex = 0;
			// 
			// PluginPermissionForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(900, 600);
			Controls.Add(ucPermission1);
			Controls.Add(ucButtonsPanel);
			Controls.Add(toolStrip1);
			KeyPreview = true;
			MinimizeBox = false;
			Name = "PluginPermissionForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "PluginPermissionForm";
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}
