/*
 * Filter panel for a plugin form: a show-deleted checkbox plus a goods id that the host sets
 * through IdGoods. Toggling the checkbox asks the host form to refresh, and GetValues hands both
 * values over as filter values.
 */
#region

using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	public partial class ScalingRatioPluginComponent : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		private long _idGoods;
		private MetaComponent metaComponent;
		private IPluginForm pluginForm;

		public long IdGoods
		{
			get { return _idGoods; }
			set { _idGoods = value; }
		}


		public ScalingRatioPluginComponent()
		{
			InitializeComponent();

		}

		private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
		{
			// Needs Initialize to have run first, as pluginForm is set only there.
			pluginForm.RefreshForm();
		}

		#region IPluginComponent Members
		public void RefreshData()
		{ }

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			this.metaComponent = metaComponent;
			this.pluginForm = pluginForm;
		}

		public void EditParameters(MetaComponent metaComponent)
		{ }

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent
		{
			get { return metaComponent; }
		}

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			// Order is fixed: index 0 is the show-deleted flag, index 1 the goods id; metaFilter
			// is not used.
			return new ArrayList { chkShowDeleted.Checked, _idGoods };
		}

		public bool UseMinDate
		{
			get { return false; }
		}
		#endregion
	}
}
