/*
 * Lets the user edit the per-goods-group scale list of a supplier markup schema, shown in a table
 * editor with an add/delete toolbar and matching context-menu items. Object2Control binds the grid
 * straight to the parameter's Scales list, so add and delete change that list in place and then
 * refresh the binding. The ReadOnly flag and the current grid row decide which commands are
 * enabled. Cell edits are blocked while read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	public class GoodsGroupSchemaEditingControl : UserControl, ISupplierDataCheckParameterEditingControl
	{
		private readonly System.Windows.Forms.ToolStripMenuItem _tsmiAdd;
		private readonly System.Windows.Forms.ToolStripMenuItem _tsmiDel;
		private bool _readOnly;
		private GoodsGroupAdpriceSchemaParameter _schema;

		private System.ComponentModel.IContainer components;
		private TableEditorControl tecScale;
		private System.Windows.Forms.ToolStripButton tsbAdd;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbDel;
		private System.Windows.Forms.Label label1;

		public GoodsGroupSchemaEditingControl()
		{
			InitializeComponent();

			// These are built after InitializeComponent because they copy the toolbar buttons'
			// text and image. They share the buttons' handlers, so the context menu and the
			// toolbar act the same.
			_tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, tsbAdd.Image, OnAddScale, Keys.Insert);
			_tsmiDel = new ToolStripMenuItem(tsbDel.Text, tsbDel.Image, OnDelScale, Keys.Delete);

			tecScale.BindingSource.CurrentItemChanged += OnCurrentScaleChanged;
			tecScale.GridCellBeginEdit += OnGridCellBeginEdit;
		}

		private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Cancelling here stops cell editing in read-only mode, while selection and searching
			// still work.
			if (ReadOnly)
				e.Cancel = true;
		}

		private void OnCurrentScaleChanged(object sender, EventArgs e)
		{
			SetControlsState();
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				_readOnly = value;
				SetControlsState();
			}
		}

        public bool IsHeaderVisible
        {
            get { return label1.Visible; }
            set { label1.Visible = value; }
        }

        public string Caption { get { return label1.Text; } }

		public void OnAddScale(object sender, EventArgs e)
		{
		    GoodsGroupAdpriceScale scale = SelectScale();
			if (scale == null)
				return;
			
			// The list is changed behind the binding source, so it is reset before IndexOf can
			// find the scale. The current cell then moves to column 1 of that row.
			tecScale.BindingSource.ResetBindings(false);
			tecScale.BindingSource.Position = tecScale.BindingSource.IndexOf(scale);
			tecScale.DataGridView.CurrentCell = tecScale.DataGridView[1, tecScale.BindingSource.Position];
		}

		private GoodsGroupAdpriceScale SelectScale()
		{
			CatalogItem group;
            using (var gof = new GoodsGroupForm(ShowMode.SelectDemoted))
            {
                if (gof.ShowDialog() == DialogResult.Cancel)
                    return null;

                group = gof.SelectedItem;
            	GOODS_GROUP gg = gof.LoadById(group.Id);
				if (gg == null)
					return null;

				// A group with an empty global id cannot key a scale, so the selection is dropped.
				if (gg.ID_GOODS_GROUP_GLOBAL == Guid.Empty)
					return null;

				// Picking a group that already has a scale reuses that entry instead of adding a
				// duplicate.
				GoodsGroupAdpriceScale scale = _schema.Scales.Find(sc => sc.IdGoodsGroup == gg.ID_GOODS_GROUP_GLOBAL);
				if (scale == null)
				{
					scale = new GoodsGroupAdpriceScale {IdGoodsGroup = gg.ID_GOODS_GROUP_GLOBAL, GoodsGroupName = gg.NAME};
					_schema.Scales.Add(scale);
				}
				return scale;
            }
       	}

		public void OnDelScale(object sender, EventArgs e)
		{
		    GoodsGroupAdpriceScale selectedScale = (GoodsGroupAdpriceScale) tecScale.BindingSource.Current;
            if (selectedScale == null)
                return;

			// The removed item is the grid's current row, so the grid must be bound before delete
			// is used.
			_schema.Scales.Remove(selectedScale);
            tecScale.BindingSource.ResetBindings(false);
		}

		private void SetControlsState()
		{
			_tsmiAdd.Enabled = tsbAdd.Enabled = !_readOnly;
			// Delete needs both write access and a current row. An empty list therefore disables
			// it.
			_tsmiDel.Enabled = tsbDel.Enabled = !_readOnly && tecScale.BindingSource.Current != null;
		}

		private void GoodsGroupSchemaEditingControl_Load(object sender, EventArgs e)
		{
			// The table editor's default context menu items are swapped for add and delete only.
			tecScale.ContextMenuGrid.Items.Clear();

			tecScale.ContextMenuGrid.Items.AddRange(new ToolStripItem[]
			{
				_tsmiAdd, _tsmiDel
			});

			tecScale.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			tecScale.DataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			tecScale.DataGridView.AllowUserToOrderColumns = false;
		}

		#region ISupplierDataCheckParameterEditingControl Members

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
			// The parameter must be a GoodsGroupAdpriceSchemaParameter, or the cast throws. This
			// call sets _schema, which add and delete rely on.
			_schema = (GoodsGroupAdpriceSchemaParameter)parameter;

			tecScale.DataSource = _schema.Scales;

			SetControlsState();
		}

		/// <summary>
		/// Edits already go straight into _schema.Scales, so this method has nothing to copy back.
		/// </summary>
		public void Control2Object()
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GoodsGroupSchemaEditingControl));
			tecScale = new TableEditorControl();
			tsbAdd = new ToolStripButton();
			toolStrip1 = new ToolStrip();
			tsbDel = new ToolStripButton();
			label1 = new Label();
			toolStrip1.SuspendLayout();
			SuspendLayout();

			tecScale.DataSource = null;
			tecScale.Dock = DockStyle.Fill;
			tecScale.Location = new Point(0, 13);
			tecScale.Mnemocode = "SUPPLIER_DATA_CHECK_GOODS_GROUP_SCALE";
			tecScale.Name = "tecScale";
			tecScale.ObjectList = null;
			tecScale.SearchingEnabled = true;
			tecScale.Size = new Size(306, 174);
			tecScale.TabIndex = 3;

			tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbAdd.Image = (Image)resources.GetObject("tsbAdd.Image");
			tsbAdd.ImageTransparentColor = Color.Magenta;
			tsbAdd.Name = "tsbAdd";
			tsbAdd.Size = new Size(21, 20);
			tsbAdd.Text = "Добавить";
			tsbAdd.Click += OnAddScale;

			toolStrip1.Dock = DockStyle.Right;
			toolStrip1.Items.AddRange(new ToolStripItem[] { tsbAdd, tsbDel });
			toolStrip1.Location = new Point(306, 13);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(24, 174);
			toolStrip1.TabIndex = 4;
			toolStrip1.Text = "toolStrip1";

			tsbDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbDel.Image = (Image)resources.GetObject("tsbDel.Image");
			tsbDel.ImageTransparentColor = Color.Magenta;
			tsbDel.Name = "tsbDel";
			tsbDel.Size = new Size(21, 20);
			tsbDel.Text = "Удалить";
			tsbDel.Click += OnDelScale;

			label1.Dock = DockStyle.Top;
			label1.Location = new Point(0, 0);
			label1.Name = "label1";
			label1.Size = new Size(330, 13);
			label1.TabIndex = 5;
			label1.Text = "Схема предельных наценок поставщика для групп товаров";

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tecScale);
			Controls.Add(toolStrip1);
			Controls.Add(label1);
			Name = "GoodsGroupSchemaEditingControl";
			Size = new Size(330, 187);
			Load += GoodsGroupSchemaEditingControl_Load;
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
