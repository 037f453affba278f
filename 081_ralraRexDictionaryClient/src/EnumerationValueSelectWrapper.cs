/*
 * Wraps the ENUMERATION_VALUE selection plugin so a caller can narrow grid 0 to one enumeration
 * group and read back the value picked there. The group lives only in the grid's ENUMERATION
 * filter, set either as a raw id or as an EEnumerationGroup converted to and from that id. The
 * picked value's id is the base wrapper's SelectedMasterId, and EnumerationValue loads that record
 * through the business-logic provider.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.BusinessObjects;
using System.Collections;

namespace ralraRex.Dictionary.Client
{
    public class EnumerationValueSelectWrapper : BaseWrapper
    {
        private const string enumerationFilter = "ENUMERATION";

        private const string pluginCode = "ENUMERATION_VALUE";

        public long IdEnumeration
        {
            get 
            {
                // Takes element 0 of the filter values and unboxes it, so the filter must already
                // hold a boxed long, such as the one the setter stores.
                return (long)this.PluginControl.Grid(0).GetFilterValues(enumerationFilter)[0];
            }
            set
            {
                ArrayList _a = new ArrayList();
                _a.Add(value);
                this.PluginControl.Grid(0).SetFilterValues(enumerationFilter, _a);
            }
        }

        public EEnumerationGroup Enumeration
        {
            get { return EEnumerationGroupConvert.GetEnum(this.IdEnumeration); }

            set { this.IdEnumeration = EEnumerationGroupConvert.GetValue(value); }
        }

        public long IdEnumerationValue
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }
        }

        public ENUMERATION_VALUE EnumerationValue
        {
            get
            {
                ENUMERATION_VALUE_BL _evBl = (ENUMERATION_VALUE_BL)BLProvider.Instance.GetBL(typeof(ENUMERATION_VALUE_BL));
                return (ENUMERATION_VALUE)_evBl.Load(this.IdEnumerationValue);
            }
        }

        protected override string PluginCode
        {
            get { return pluginCode; }
        }
    }
}
