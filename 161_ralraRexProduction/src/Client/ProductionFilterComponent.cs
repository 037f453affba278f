/*
 * Drives the filter strip of a production plugin form, made of a period picker, a filter-kind
 * combo and a value text box. Changing the period or the filter kind, or pressing Enter in the
 * value box, asks the host plugin form to refresh. GetValues serializes this control's
 * XmlProperty-marked properties into one XML string, which is the data source's filter value.
 * Refreshes do nothing until Initialize has stored the plugin form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Production.Client
{
	public partial class ProductionFilterComponent: UserControl, IDataSourceFilterValues, IPluginComponent, IProductionFilterComponent
	{
		private MetaComponent _metaComponent;
		private IPluginForm _pluginForm;

		public ProductionFilterComponent()
		{
			InitializeComponent();

			cbFilter.AddItems<ProductionFilter>();

			// The handler is detached while the default None is set, so the constructor does not
			// run SetControlState and RefreshPlugin through the event. SetControlState is then
			// called once directly below.
			cbFilter.SelectedIndexChanged -= cbFilter_SelectedIndexChanged;
			cbFilter.SelectedItem = ProductionFilter.None;
			cbFilter.SelectedIndexChanged += cbFilter_SelectedIndexChanged;

			SetControlState();
		}

		private void SetControlState()
		{
			var filterType = FilterType;

			// With no filter kind chosen, the value box is disabled and emptied, so it is blank
			// when a kind is picked again.
			tbFilterValue.Enabled = filterType != null;
			if (filterType == null)
			{
				tbFilterValue.Text = null;
			}
		}

		private enum ProductionFilter
		{
			[MetaData.EnumDescription("<Пустой фильтр>")] None,
			[MetaData.EnumDescription("Товар")] Goods,
			[MetaData.EnumDescription("Склад сырья")] Store,
			[MetaData.EnumDescription("Склад готовой продукции")] StoreTo,
			[MetaData.EnumDescription("Получатель")] Recipient
		}

		[XmlProperty("FILTER_TYPE")]
		public string FilterType
		{
			get
			{
				// Maps the selected enum value to the key written as FILTER_TYPE. For example,
				// StoreTo gives "STORE_TO", while no selection or None gives null. Any other value
				// throws.
				var filterType = cbFilter.GetSelectedItem<ProductionFilter>();
                switch (filterType)
                {
                    case null:
                    case ProductionFilter.None:
                        return null;
                    case ProductionFilter.Goods:
                        return "GOODS";
                    case ProductionFilter.Store:
                        return "STORE";
					case ProductionFilter.StoreTo:
						return "STORE_TO";
                    case ProductionFilter.Recipient:
                        return "RECIPIENT";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
			}
		}

		[XmlProperty("FILTER_VALUE")]
		public string FilterValue
		{
			get
			{
				// A value is reported only when a filter kind is chosen, whatever text the box
				// still holds.
				if (FilterType == null) return null;

				return tbFilterValue.Text;
			}
		}

		[XmlProperty("DATE_FROM")]
		public DateTime DateFrom
		{
			get { return ucPeriod.DateFrom; }
		}

		[XmlProperty("DATE_TO")]
		public DateTime DateTo
		{
			get { return ucPeriod.DateTo; }
		}

		[XmlProperty("FILTER_ID_STORE_TO")]
		public long FilterIdStoreTo { get; set; }

		[XmlProperty("FILTER_DATE")]
		public DateTime FilterDate { get; set; }

		[XmlProperty("FILTER_DOCUMENT_STATE")]
		public string FilterDocumentState { get; set; }

		[XmlProperty("FILTER_ID_CONTRACTOR_RECIPIENT")]
		public long FilterIdContractorRecipient { get; set; }

		#region IDataSourceFilterValues Members

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			// The metaFilter argument is ignored. The InnerXml of this control's serialized
			// properties is returned as the list's single item.
			return new ArrayList { ObjectXmlSerializer.ToXml(this).InnerXml };
		}

		public void RefreshData()
		{
			
		}

		public void RefreshPlugin()
		{
			if (_pluginForm == null) return;

			((PluginFormView)_pluginForm).RefreshForm(false);
		}

		#endregion

		#region IPluginComponent Members

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			_metaComponent = metaComponent;
			_pluginForm = pluginForm;

			// The plugin's mnemocode is passed to CheckMinDate before the period is set to the
			// current one.
			ucPeriod.CheckMinDate(((MetaBaseObject)pluginForm.MetaPlugin).Mnemocode);

			ucPeriod.SetPeriodNow();
		}

		public void EditParameters(MetaComponent metaComponent)
		{
			
		}

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent
		{
			get { return _metaComponent; }
		}

		#endregion

		private void tbFilterValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				// Enter is consumed here so the key press does not reach the text box, and the
				// typed value is applied by refreshing the plugin at once.
				e.SuppressKeyPress = true;
				RefreshPlugin();
			}
		}

		private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetControlState();
			RefreshPlugin();
		}

		private void ucPeriod_ValueChanged(object sender, EventArgs e)
		{
			RefreshPlugin();
		}

		public bool UseMinDate
		{
			get { return true; }
		}
	}
}
