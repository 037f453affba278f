/*
 * Wraps the STORE selection plugin. The chosen store's id is the base wrapper's SelectedMasterId,
 * and Store loads its record. The constructor finds the first SimpleFilter among the plugin's
 * components and that filter's first text item, and FilterText reads and writes the item's text
 * box. IdContractor passes a contractor id to grid 0 as a query parameter.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client.PluginFilter;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client
{
    public class StoreSelectWrapper : BaseWrapper
    {
        /// <summary>
        /// Код плагина
        /// </summary>
        private const string pluginCode = "STORE";

        public long IdStore
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }

        }

        public STORE Store
        {
            get
            {
                STORE_BL _sBl = (STORE_BL)BLProvider.Instance.GetBL(typeof(STORE_BL));
                return (STORE)_sBl.Load(this.IdStore);
            }
        }


        /// <summary>
        /// Код плагина
        /// </summary>
        protected override string PluginCode
        {
            get { return pluginCode; }
        }

        public string FilterText
        {
            get
            {
                // Returns an empty string when the constructor found no text item or the item has
                // no text box. The setter likewise does nothing in that case.
                if (this.fiText != null && this.fiText.TextBox != null)
                    return this.fiText.TextBox.Text;
                else
                    return string.Empty;
            }
            set
            {
                if (this.fiText != null && this.fiText.TextBox != null)
                    this.fiText.TextBox.Text = value; 
            }
        }

        public long IdContractor
        {
            set
            {
                // Zero or negative ids are ignored, which leaves any earlier @ID_CONTRACTOR value
                // in place.
                if ((this.pluginControl != null) && (value > 0))
                {
                    this.pluginControl.Grid(0).SetParameterValue("@ID_CONTRACTOR", value);
                }
            }
        }

        MetaData.Client.PluginFilter.FilterItemText fiText = null;

        public StoreSelectWrapper()
        {
            SimpleFilter _sf = null;
            foreach (MetaData.Core.IPluginComponent _f in pluginControl.ComponentList)
            {
                if (_f is SimpleFilter)
                {
                    _sf = (SimpleFilter)_f;
                    break;
                }
            }
            // With no SimpleFilter, fiText stays null and FilterText falls back as described
            // above.
            if (_sf == null)
                return;
            foreach (IFilterItem _f in _sf.ItemList)
            {
                if (_f is MetaData.Client.PluginFilter.FilterItemText)
                {
                    fiText = (MetaData.Client.PluginFilter.FilterItemText)_f; 
                    break;
                }
            }
        }
    }
}
