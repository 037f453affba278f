/*
 * Holds one candidate code with its similarity percent, copying CODE and NAME from the source
 * record, and orders candidates by that percent.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    public class BindedExtRefSystemCode:IComparable<BindedExtRefSystemCode>,ITableEditorItem
    {
        public Decimal? Percent { get; private set; }

        public String Name { get; private set; }
        
        public String Code { get; private set; }

        public BindedExtRefSystemCode(Decimal? percent, EXT_REF_SYSTEM_CODES code)
        {
            Percent = percent;
            Code = code.CODE;
            Name = code.NAME;
        }

        /// <summary>
        /// A null percent ranks below any value and two nulls are equal: 80 against null gives 1,
        /// null against 80 gives -1.
        /// </summary>
        public Int32 CompareTo(BindedExtRefSystemCode other)
        {
            if (Percent != null && other.Percent != null)
                return Percent.Value.CompareTo(other.Percent.Value);

            if (Percent == null && other.Percent != null)
                return -1;

            if (Percent != null && other.Percent == null)
                return 1;

            return 0;
        }
    }
}
