using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
	/// <summary>
	/// Фильтр списка заявок ИСГ при выборе заявки из акта переоценки: склад акта и сам акт
	/// (XML ID_STORE, ID_ACT_REVALUATION2_GLOBAL, как RevaluationRequestFilterComponent).
	/// </summary>
	public class RevaluationRequestIsgFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		private class Filter
		{
			[XmlProperty("ID_STORE")]
			public long IdStore { get; set; }

			[XmlProperty("ID_ACT_REVALUATION2_GLOBAL")]
			public Guid IdActRevaluationGlobal { get; set; }
		}

		private MetaComponent _metaComponent;

		/// <summary>
		/// Склад акта; значение берётся при следующем GetValues.
		/// </summary>
		public long IdStore { get; set; }

		/// <summary>
		/// Акт переоценки, для которого выбирается заявка.
		/// </summary>
		public Guid IdActRevaluationGlobal { get; set; }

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

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			_metaComponent = metaComponent;
		}

		public void EditParameters(MetaComponent metaComponent)
		{
		}

		public void RefreshData()
		{
		}

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			Filter filter = new Filter { IdStore = IdStore, IdActRevaluationGlobal = IdActRevaluationGlobal };
			return new ArrayList(new object[] { ObjectXmlSerializer.ToXml(filter).InnerXml });
		}
	}
}
