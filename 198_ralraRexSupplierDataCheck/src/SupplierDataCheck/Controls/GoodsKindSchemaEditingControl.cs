using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Controls
{
	/// <summary>
	/// Редактирование схемы предельных наценок поставщика по видам товара; строки таблицы
	/// привязаны прямо к списку интервалов параметра.
	/// </summary>
	public class GoodsKindSchemaEditingControl : UserControl, ISupplierDataCheckParameterEditingControl
	{
		private readonly ToolStripMenuItem _tsmiAdd;
		private readonly ToolStripMenuItem _tsmiDel;
		private bool _readOnly;
		private GoodsKindAdpriceSchemaParameter _schema;

		private TableEditorControl tecScale;
		private ToolStrip toolStrip1;
		private ToolStripButton tsbAdd;
		private ToolStripButton tsbDel;
		private Label label1;

		public GoodsKindSchemaEditingControl()
		{
			InitializeComponent();

			_tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, null, OnAddScale, Keys.Insert);
			_tsmiDel = new ToolStripMenuItem(tsbDel.Text, null, OnDelScale, Keys.Delete);
			tecScale.ContextMenuGrid.Items.Clear();
			tecScale.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel });

			tecScale.BindingSource.CurrentItemChanged += (sender, e) => SetControlsState();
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
			// Вид товара вводится в новой строке таблицы.
			var scale = new GoodsKindAdpriceScale();
			_schema.Scales.Add(scale);
			tecScale.BindingSource.ResetBindings(false);
			tecScale.BindingSource.Position = tecScale.BindingSource.IndexOf(scale);
		}

		public void OnDelScale(object sender, EventArgs e)
		{
			var selectedScale = (GoodsKindAdpriceScale)tecScale.BindingSource.Current;
			if (selectedScale == null)
				return;

			_schema.Scales.Remove(selectedScale);
			tecScale.BindingSource.ResetBindings(false);
		}

		private void SetControlsState()
		{
			_tsmiAdd.Enabled = tsbAdd.Enabled = !_readOnly;
			_tsmiDel.Enabled = tsbDel.Enabled = !_readOnly && tecScale.BindingSource.Current != null;
		}

		#region ISupplierDataCheckParameterEditingControl Members

		public void Object2Control(ISupplierDataCheckParameter parameter)
		{
			_schema = (GoodsKindAdpriceSchemaParameter)parameter;
			tecScale.DataSource = _schema.Scales;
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
			label1.Text = "Схема предельных наценок поставщика для видов товара";

			Controls.Add(tecScale);
			Controls.Add(toolStrip1);
			Controls.Add(label1);
			Name = "GoodsKindSchemaEditingControl";
			Size = new Size(330, 187);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
