/*
 * Stores a list of store types as an XML system option. The list is held in a BindingList of
 * id/name pairs bound to a read-only grid. Add lets the user pick a row from the STORE_TYPE plugin
 * view and appends it unless that id is already listed, and Delete removes the selected row after
 * confirmation. Object2Control parses the Value/Store elements of VALUE into the list, and
 * Control2Object writes the list back in that same shape. The static
 * GetStoreTypeIdsBySysOptionValue reads only the ids from that format for use elsewhere in client
 * code.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core.OptionsEx
{
	// UCSysOptionMovementOnStoryTypeByInvoiceControl
	public class UCSysOptionMovementOnStoryTypeByInvoiceControl : System.Windows.Forms.UserControl, ralraRex.BusinessObjects.ISysOptionEditor
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView gridStoreTypes;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStoryType;

		/// <summary>
		/// Shared by the grid, through DataSource, and by both serialization methods; keys are
		/// store type ids and values are the names shown through the column bound to "Value".
		/// </summary>
		private readonly BindingList<KeyValuePair<Guid, string>> _storeTypes = new BindingList<KeyValuePair<Guid, string>>();

		#endregion

		#region Ctor

		public UCSysOptionMovementOnStoryTypeByInvoiceControl()
		{
			InitializeComponent();
			this.btnAdd.Click += new System.EventHandler(this.Add_Click);
			this.btnDelete.Click += new System.EventHandler(this.Delete_Click);
			// With auto-generation off, only the designer column bound to Value appears, and no
			// extra column for Key is added.
			this.gridStoreTypes.AutoGenerateColumns = false;
			// Full-row selection makes clicked rows appear in SelectedRows, which Delete_Click
			// reads.
			this.gridStoreTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridStoreTypes.ReadOnly = true;
			this.gridStoreTypes.DataSource = _storeTypes;
		}

		#endregion

		#region Private

		private void Add_Click(object sender, System.EventArgs e)
		{
			var pluginFormView = AppManager.GetPluginView("STORE_TYPE");

			// Both DialogResult.OK and SelectResult must hold; only the first selected row of grid
			// 0 is taken.
			if (pluginFormView.Show(MetaData.Core.ESelectMode.SelectedRows) == DialogResult.OK
				&& pluginFormView.SelectResult)
			{
				var gridController = pluginFormView.Grid(0);
				var dataRow = gridController.SelectedRow();

				var typeId = (Guid)dataRow["ID_STORE_TYPE_GLOBAL"];
				var typeName = (string)dataRow["NAME"];

				// Duplicates are detected by id alone, so one type cannot be listed twice even
				// under a different name.
				if (_storeTypes.Any(p => p.Key == typeId))
				{
					MessageBox.Show(string.Format("Значение \"{0}\" уже присутствует в списке", typeName), "Добавление типа склада", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				_storeTypes.Add(new KeyValuePair<Guid, string>(typeId, typeName));
			}
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
			if (this.gridStoreTypes.SelectedRows.Count > 0)
			{
				// The bound item is the pair itself; Remove then matches it by struct equality on
				// both id and name.
				var selectedType = (KeyValuePair<Guid, string>)this.gridStoreTypes.SelectedRows[0].DataBoundItem;

				if (MessageBox.Show(string.Format("Уверены, что хотите удалить тип склада \"{0}\" из списка?", selectedType.Value), "Удаление типа склада", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.Yes)
				{
					_storeTypes.Remove(selectedType);
				}
			}
		}

		#endregion


		#region ISysOptionEditor Members

		public System.Windows.Forms.UserControl Control
		{
			get { return this; }
		}

		/// <summary>
		/// Any list, including an empty one, is accepted.
		/// </summary>
		public Exception ValidateValues()
		{
			return null;
		}

		#endregion

		#region Общие методы для использования в клиентском коде

		/// <summary>
		/// Returns an empty list for null or empty input; otherwise every Store element needs an Id
		/// attribute that parses as a Guid, or the call throws. Element text (the name) is ignored.
		/// </summary>
		public static IEnumerable<Guid> GetStoreTypeIdsBySysOptionValue(string value)
		{
			var tmpStoreTypes = new List<Guid>();

			if (!string.IsNullOrEmpty(value))
			{
				var document = new XmlDocument();
				// Without a resolver the document does not fetch external resources while loading.
				document.XmlResolver = null;
				document.LoadXml(value);

				var storeNodeList = document.SelectNodes("Value/Store");

				foreach (XmlNode node in storeNodeList)
				{
					var storeTypeId = Guid.Parse(node.Attributes["Id"].Value);
					tmpStoreTypes.Add(storeTypeId);
				}
			}

			return tmpStoreTypes;
		}

		#endregion

		#region ISysOptionEditor Members


		public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
		{
			var document = new XmlDocument();
			var valueElement = document.CreateElement("Value");
			document.AppendChild(valueElement);

			foreach (var storeType in _storeTypes)
			{
				var element = document.CreateElement("Store");
				var idAttribute = document.CreateAttribute("Id");
				idAttribute.Value = storeType.Key.ToString();

				element.InnerText = storeType.Value;
				element.Attributes.Append(idAttribute);
				valueElement.AppendChild(element);
			}

			// An empty list still yields a Value root with no Store children, which reads back as
			// an empty list.
			item.VALUE = document.OuterXml;
		}

		public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
		{
			// Null or empty VALUE leaves the list unchanged.
			if (string.IsNullOrEmpty(item.VALUE))
			{
				return;
			}

			var document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(item.VALUE);

			var storeNodeList = document.SelectNodes("Value/Store");

			foreach (XmlNode node in storeNodeList)
			{
				var id = Guid.Parse(node.Attributes["Id"].Value);
				var name = node.InnerText;

				// Entries are appended to whatever the list already holds, and names come from the
				// stored text rather than a fresh lookup.
				this._storeTypes.Add(new KeyValuePair<Guid, string>(id, name));
			}
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.gridStoreTypes = new System.Windows.Forms.DataGridView();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.colStoryType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridStoreTypes)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridStoreTypes
			// 
			this.gridStoreTypes.BackgroundColor = System.Drawing.SystemColors.Control;
			this.gridStoreTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridStoreTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colStoryType});
			this.gridStoreTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridStoreTypes.Location = new System.Drawing.Point(0, 0);
			this.gridStoreTypes.Name = "gridStoreTypes";
			this.gridStoreTypes.Size = new System.Drawing.Size(376, 351);
			this.gridStoreTypes.TabIndex = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnAdd,
			this.btnDelete});
			this.toolStrip1.Location = new System.Drawing.Point(376, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(24, 351);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnAdd
			// 
			this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAdd.Image = Properties.Resources.add;
			this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(21, 20);
			this.btnAdd.Text = "Добавить тип склада";
			// 
			// btnDelete
			// 
			this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDelete.Image = Properties.Resources.delete;
			this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(21, 20);
			this.btnDelete.Text = "Удалить тип склада";
			// 
			// colStoryType
			// 
			this.colStoryType.DataPropertyName = "Value";
			this.colStoryType.HeaderText = "Тип склада";
			this.colStoryType.Name = "colStoryType";
			this.colStoryType.Width = 400;
			// 
			// UCSysOptionMovementOnStoryTypeByInvoiceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridStoreTypes);
			this.Controls.Add(this.toolStrip1);
			this.MaximumSize = new System.Drawing.Size(400, 400);
			this.MinimumSize = new System.Drawing.Size(300, 300);
			this.Name = "UCSysOptionMovementOnStoryTypeByInvoiceControl";
			this.Size = new System.Drawing.Size(400, 351);
			((System.ComponentModel.ISupportInitialize)(this.gridStoreTypes)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
