/*
 * A one-row filter bar for a plugin form, holding a pharmacy (contractor) selector, a search-kind
 * list, a search text and a show-deleted checkbox. Changing the list, checkbox or contractor, or
 * pressing Enter in the text box, asks the host form to refresh. The host reads the filter through
 * GetValues, which returns the serialized filter as a single value. Refreshes happen only after
 * Initialize has supplied the form, and the _init flag mutes them while the constructor sets
 * defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace
{
	public class StorePlaceFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		/// <summary>
		/// True only inside the constructor, so setting the default selection and contractor there
		/// does not trigger a form refresh.
		/// </summary>
		bool _init;
		PluginFormView _pluginForm;
		MetaComponent _metaComponent;
		long _idGoods;
		long _idContractorSelf;

		private IContainer components;
		private ComboBox cbType;
		private TextBox tbValue;
		private CheckBox chkShowDeleted;
		private MetaPluginDictionarySelectControl ucContractor;
		private Label label1;
		private TableLayoutPanel tableLayoutPanel1;

		private enum SearchType
		{
			GoodsCode,
			Goods,
			StorePlace,
			ExternalBarcode,
			InternalBarcode
		}
		/// <summary>
		/// Pairs each SearchType with the caption the combo box shows (via ToString) and the code
		/// exposed as SEARCH_TYPE; two instances are equal when their types match.
		/// </summary>
		class SearchTypeDescription
		{
			private readonly string _description;
			private readonly SearchType _type;
			private readonly string _code;

			public string Description { get { return _description; } }
			public SearchType Type { get { return _type; } }
			public string Code { get { return _code; } }

			public SearchTypeDescription(SearchType type)
			{
				_type = type;
				switch (_type)
				{
					case SearchType.GoodsCode:
						_description = "Код АП";	
						_code = "CODE_AP";
						break;
					case SearchType.Goods:
						_description = "Наименование товара";
						_code = "GOODS";
						break;
					case SearchType.StorePlace:
						_description = "Название места хранения";
						_code = "STORE_PLACE";
						break;
					case SearchType.ExternalBarcode:
						_description = "Внешний ШК";
						_code = "EXTERNAL_BARCODE";
						break;
					case SearchType.InternalBarcode:
						_description = "Внутренний ШК";
						_code = "INTERNAL_BARCODE";
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			public override string ToString()
			{
				return _description;
			}
			public override bool Equals(object obj)
			{
				SearchTypeDescription other = obj as SearchTypeDescription;
				if(other != null) return other._type == _type;
				// Any object that is not a SearchTypeDescription falls back to object.Equals,
				// which compares references.
				return base.Equals(obj);
			}
			public override int GetHashCode()
			{
				return _type.GetHashCode();
			}
		}
		public StorePlaceFilterComponent()
		{
			_init = true;
			InitializeComponent();
			cbType.Items.Clear();
			// Items follow enum declaration order, so index 0 selected below is GoodsCode.
			foreach (var val in Enum.GetValues(typeof(SearchType)))
			{
				cbType.Items.Add(new SearchTypeDescription((SearchType)val));
			}
			cbType.SelectedIndex = 0;

			//подставим если не задана аптека по умолчанию
			if (IdContractor == 0)
			{
				// The default comes from IdContractorSelf, which queries the database on first
				// read; _init is still true, so ucContractor_ValueChanged skips the refresh.
				IdContractor = IdContractorSelf;
			}
			_init = false;
		}

		public void RefreshData()
		{

		}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			_pluginForm = (PluginFormView)pluginForm;
			_metaComponent = metaComponent;
		}
		public void EditParameters(MetaComponent metaComponent)
		{
		}

		#region IPluginComponent Members

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent
		{
			get { return _metaComponent; }
		}

		public bool UseMinDate
		{
			get { return false; }
		}
		#endregion
		#region Properties
		[XmlProperty("ID_GOODS")]
		public long IdGoods
		{
			get {return _idGoods;}
			set {_idGoods = value;}
		}
		[XmlProperty("SEARCH_TYPE")]
		public string SearchTypeCode
		{
			get
			{
				var selectedItem = cbType.SelectedItem as SearchTypeDescription;
				// With no selection the property is null.
				if(selectedItem != null) return selectedItem.Code;
				return null;
			}
		}
		[XmlProperty("VALUE")]
		public string Value
		{
			get{return tbValue.Text;}
		}
		[XmlProperty("SHOW_DELETED")]
		public bool ShowDeleted
		{
			get { return chkShowDeleted.Checked; }
		}

		[XmlProperty("ID_CONTRACTOR")]
		public long IdContractor
		{
			get { return ucContractor.Id; }
			set { ucContractor.Id = value; }
		}
		public long IdContractorSelf
		{
			get
			{
				// Zero means not loaded yet, so a query that yields 0 is repeated on every read.
				if (_idContractorSelf == 0)
				{
					_idContractorSelf = Utils.GetLong(CustomDataService.ExecText("select dbo.fn_const_contractor_self()").AsScalar());
				}

				return _idContractorSelf;
			}
		}

		#endregion
		public ArrayList GetValues(MetaFilter metaFilter)
		{
			// A one-element list holding the inner XML that ObjectXmlSerializer builds from this
			// component.
			return new ArrayList(new object[] { ObjectXmlSerializer.ToXml(this).InnerXml });
		}
		
		private void RefreshPlugin()
		{
			// Until Initialize has run, _pluginForm is null and refresh requests are dropped.
			if(_pluginForm != null) _pluginForm.RefreshForm(false);
		}
		private void cbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_init) return;
			RefreshPlugin();
		}
		private void tbValue_KeyDown(object sender, KeyEventArgs e)
		{
			// Typing alone never refreshes; only Enter does, and the key press is suppressed so it
			// goes no further.
			if (e.KeyData == Keys.Return)
			{
				e.SuppressKeyPress = true;
				RefreshPlugin();
			}
		}

		private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
		{
			if (_init) return;
			RefreshPlugin();
		}

		private void ucContractor_ValueChanged(object sender, EventArgs e)
		{
			if (_init) return;
			RefreshPlugin(); 
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A single 26-pixel row with label, contractor, search-kind, value and checkbox columns;
		/// only the value column stretches with the width.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbType = new ComboBox();
			this.tbValue = new TextBox();
			this.chkShowDeleted = new CheckBox();
			this.ucContractor = new MetaPluginDictionarySelectControl();
			this.label1 = new Label();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbType
			// 
			this.cbType.Dock = DockStyle.Fill;
			this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			this.cbType.Location = new Point(371, 3);
			this.cbType.Name = "cbType";
			this.cbType.Size = new Size(138, 21);
			this.cbType.TabIndex = 0;
			this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
			// 
			// tbValue
			// 
			this.tbValue.Dock = DockStyle.Fill;
			this.tbValue.Location = new Point(515, 3);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new Size(187, 20);
			this.tbValue.TabIndex = 1;
			this.tbValue.KeyDown += new KeyEventHandler(this.tbValue_KeyDown);
			// 
			// chkShowDeleted
			// 
			this.chkShowDeleted.AutoSize = true;
			this.chkShowDeleted.Dock = DockStyle.Fill;
			this.chkShowDeleted.Location = new Point(708, 3);
			this.chkShowDeleted.Name = "chkShowDeleted";
			this.chkShowDeleted.Size = new Size(150, 20);
			this.chkShowDeleted.TabIndex = 2;
			this.chkShowDeleted.Text = "Показывать удаленные";
			this.chkShowDeleted.UseVisualStyleBackColor = true;
			this.chkShowDeleted.CheckedChanged += new EventHandler(this.chkShowDeleted_CheckedChanged);
			// 
			// ucContractor
			// 
			this.ucContractor.BackColor = SystemColors.Window;
			this.ucContractor.ClearTextOnValidatingIfValueIsEmpty = true;
			this.ucContractor.Dock = DockStyle.Fill;
			this.ucContractor.ELikeTextOption = ELikeTextOption.None;
			this.ucContractor.FocusAfterSelectEntity = true;
			this.ucContractor.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
			this.ucContractor.Location = new Point(58, 3);
			this.ucContractor.Name = "ucContractor";
			this.ucContractor.PluginMnemocode = "CONTRACTOR";
			this.ucContractor.SelectNextControlAfterSelectEntity = false;
			this.ucContractor.Size = new Size(307, 20);
			this.ucContractor.TabIndex = 3;
			this.ucContractor.UseEnterToOpenPlugin = true;
			this.ucContractor.UseSpaceToOpenPlugin = true;
			this.ucContractor.ValueChanged += new EventHandler(this.ucContractor_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Location = new Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(49, 26);
			this.label1.TabIndex = 4;
			this.label1.Text = "Аптека:";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 313F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 144F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.chkShowDeleted, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.ucContractor, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.tbValue, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbType, 2, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.MaximumSize = new Size(0, 26);
			this.tableLayoutPanel1.MinimumSize = new Size(0, 26);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(861, 26);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// StorePlaceFilterComponent
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimumSize = new Size(0, 26);
			this.Name = "StorePlaceFilterComponent";
			this.Size = new Size(861, 26);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
