/*
 * Object2Control takes the parameter's own scale list from the subclass and binds the grid
 * straight to it, so adding, deleting and cell edits change the parameter at once and
 * Control2Object has nothing to copy. Add and Delete change that list and then reset the binding,
 * since a plain List raises no change events. ReadOnly disables both commands and cancels cell
 * edits. Object2Control must run before Add or Delete, which use the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	/// <summary>
	/// Редактирование схемы интервалов параметра проверки: строки таблицы привязаны прямо к
	/// списку интервалов параметра. Наследник задаёт заголовок и список интервалов параметра.
	/// </summary>
	public abstract class ScaleSchemaEditingControl<TScale> : UserControl, ISupplierDataCheckParameterEditingControl
		where TScale : class, new()
	{
		private readonly ToolStripMenuItem _tsmiAdd;
		private readonly ToolStripMenuItem _tsmiDel;
		private bool _readOnly;
		private List<TScale> _scales;

		private TableEditorControl tecScale;
		private ToolStrip toolStrip1;
		private ToolStripButton tsbAdd;
		private ToolStripButton tsbDel;
		private Label label1;

		protected ScaleSchemaEditingControl(string caption, string name)
		{
			// The fields used below are created in this call, so it comes first.
			InitializeComponent();
			label1.Text = caption;
			Name = name;

			_tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, null, OnAddScale, Keys.Insert);
			_tsmiDel = new ToolStripMenuItem(tsbDel.Text, null, OnDelScale, Keys.Delete);
			tecScale.ContextMenuGrid.Items.Clear();
			// The grid's context menu gets the same add and delete commands, bound to the Insert
			// and Delete keys.
			tecScale.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel });

			tecScale.BindingSource.CurrentItemChanged += (sender, e) => SetControlsState();
			// A cell edit is cancelled as it starts whenever ReadOnly is true.
			tecScale.GridCellBeginEdit += (sender, e) => e.Cancel = ReadOnly;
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
			// Значения интервала вводятся в новой строке таблицы.
			var scale = new TScale();
			_scales.Add(scale);
			tecScale.BindingSource.ResetBindings(false);
			// The new scale was appended, so IndexOf finds it and the cursor lands on the last
			// row.
			tecScale.BindingSource.Position = tecScale.BindingSource.IndexOf(scale);
		}

		public void OnDelScale(object sender, EventArgs e)
		{
			var selectedScale = (TScale)tecScale.BindingSource.Current;
			// An empty grid has no current row, so Delete does nothing.
			if (selectedScale == null)
				return;

			_scales.Remove(selectedScale);
			tecScale.BindingSource.ResetBindings(false);
		}

		private void SetControlsState()
		{
			_tsmiAdd.Enabled = tsbAdd.Enabled = !_readOnly;
			// E.g. when editable with no current row, Add is enabled and Delete is disabled.
			_tsmiDel.Enabled = tsbDel.Enabled = !_readOnly && tecScale.BindingSource.Current != null;
		}

		/// <summary>
		/// Список интервалов параметра, который правит таблица.
		/// </summary>
		protected abstract List<TScale> GetScales(ISupplierDataCheckParameter parameter);

		#region ISupplierDataCheckParameterEditingControl Members

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
			_scales = GetScales(parameter);
			tecScale.DataSource = _scales;
			SetControlsState();
		}

		/// <summary>
		/// Правка в таблице сразу меняет привязанные интервалы.
		/// </summary>
		public void Control2Object()
		{
		}

		#endregion

		private void InitializeComponent()
		{
			tecScale = new TableEditorControl();
			toolStrip1 = new ToolStrip();
			tsbAdd = new ToolStripButton();
			tsbDel = new ToolStripButton();
			label1 = new Label();
			toolStrip1.SuspendLayout();
			SuspendLayout();

			tecScale.Dock = DockStyle.Fill;
			tecScale.Name = "tecScale";
			tecScale.SearchingEnabled = true;
			tecScale.TabIndex = 3;

			tsbAdd.Name = "tsbAdd";
			tsbAdd.Text = "Добавить";
			tsbAdd.Click += OnAddScale;

			tsbDel.Name = "tsbDel";
			tsbDel.Text = "Удалить";
			tsbDel.Click += OnDelScale;

			toolStrip1.Dock = DockStyle.Right;
			toolStrip1.Items.AddRange(new ToolStripItem[] { tsbAdd, tsbDel });
			toolStrip1.Name = "toolStrip1";
			toolStrip1.TabIndex = 4;

			label1.Dock = DockStyle.Top;
			label1.Name = "label1";
			label1.Size = new Size(330, 13);
			label1.TabIndex = 5;

			Controls.Add(tecScale);
			Controls.Add(toolStrip1);
			Controls.Add(label1);
			Size = new Size(330, 187);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
