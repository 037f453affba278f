/*
 * Edits a SYS_OPTION whose VALUE holds an XML list of rows picked from one plugin. Object2Control
 * parses that XML, points the multi-select at the plugin and fills it. Control2Object writes the
 * multi-select's plugin code and items back as XML.
 */
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionGoodsGroups : System.Windows.Forms.UserControl, ISysOptionEditor
	{

		public UCSysOptionGoodsGroups()
		{
			InitializeComponent();
		}

		public System.Windows.Forms.UserControl Control
		{
			get { return this; }
		}

		public System.Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
			var data = new SysOptionDataRowItemList();
			data.PluginMnemocode = mpsItems.Mnemocode;
			data.Items.AddRange(mpsItems.Items);

			item.VALUE = SysOptionDataRowItemList.ToXml(data);
		}

		public void Object2Control(SYS_OPTION item)
		{
			// A null VALUE falls back to an empty selection bound to the GOODS_GROUP plugin.
			var xml = item.VALUE ?? "<XML><PLUGIN_MNEMOCODE>GOODS_GROUP</PLUGIN_MNEMOCODE></XML>";

			var data = SysOptionDataRowItemList.FromXml(xml);

			var view = AppManager.GetPluginView(data.PluginMnemocode);

			mpsItems.SetPluginControl(view.MetaPlugin.Mnemocode);
			mpsItems.Caption = view.MetaPlugin.Name;

			mpsItems.Items.Clear();
			foreach (var dataRowItem in data.Items)
			{
				mpsItems.Items.Add(dataRowItem);
			}
		}
	}
}
