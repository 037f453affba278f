/*
 * A dictionary-select control that opens the STORE_PLACE_NEW plugin and gives typed access to the
 * StorePlaceFilterComponent on its plugin form.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    public class StorePlaceSelect : MetaPluginDictionarySelectControl
    {
        public override string PluginMnemocode
        {
            get { return "STORE_PLACE_NEW"; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StorePlaceFilterComponent Filter
        {
            get
            {
                // Null until the plugin form exists. It is also null if the form has no such
                // component, because Find returns the default then.
                if (PluginForm == null)
                {
                    return null;
                }
                return (StorePlaceFilterComponent)PluginForm.ComponentList.Find(x => x is StorePlaceFilterComponent);
            }
        }
    }
}
