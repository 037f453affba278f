/*
 * Shows the goods-group ids of a GoodsGroupParam in a multi-select and writes the selection back.
 * Object2Control creates the plugin control from its mnemocode when it is missing, clears the list
 * and adds each id. Control2Object empties the param's id list and description map and refills
 * both from the selected items. Parameters of any other type are skipped. SupportsParams and
 * Category declare the parameter type and group name for the host.
 */
#region Using directives

using System;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

#endregion

namespace ralraRex.Request.Calculation.Client.Controls
{
	/// <summary>
	/// Контрол параметра отчета Группы товаров
	/// </summary>
	public partial class GoodsGroupControl : UserControl, IRequestParamMethods
	{
		// ============================================================
		public GoodsGroupControl()
		{
			InitializeComponent();

		}

		// ============================================================
		#region IRequestParamMethods Members
		public void Object2Control(params IRequestParam[] param)
		{
			foreach (IRequestParam p in param)
			{
				if (p is GoodsGroupParam)
				{
                    if (mpsGoodsGroup.PluginContol == null)
                    {
                        mpsGoodsGroup.SetPluginControl(mpsGoodsGroup.Mnemocode);
                    }

                    // The list is cleared first so that a second load replaces the items instead
                    // of appending to them.
                    mpsGoodsGroup.Items.Clear();

                    foreach (long gg in ((GoodsGroupParam)p).GoodsGroup)
					{
						mpsGoodsGroup.AddItem(gg);
					}
				}
			}
		}

		public void Control2Object(params IRequestParam[] param)
		{
			foreach (IRequestParam p in param)
			{
				if (p is GoodsGroupParam)
				{
					((GoodsGroupParam)p).GoodsGroup.Clear();
					((GoodsGroupParam)p).GoodsGroupDesc.Clear();

					foreach (DataRowItem it in mpsGoodsGroup.Items)
					{
						((GoodsGroupParam)p).GoodsGroup.Add(it.Id);
						// A duplicate id is still added to the list, but its description is kept
						// only from its first item, because Dictionary.Add throws on an existing
						// key.
						if (!((GoodsGroupParam)p).GoodsGroupDesc.ContainsKey(it.Id))
							((GoodsGroupParam)p).GoodsGroupDesc.Add(it.Id, it.Text);
					}

				}
			}
		}

		/// <summary>
		/// This does nothing, so clearing leaves the current selection in place.
		/// </summary>
		public void ClearData()
		{
		}

		public System.Windows.Forms.Control Control
		{
			get { return this; }
		}

		public Type[] SupportsParams
		{
			get { return new Type[] { typeof(GoodsGroupParam) }; }
		}

		public string Category
		{
			get { return "Группы товаров"; }
		}

		#endregion
	 }
}
