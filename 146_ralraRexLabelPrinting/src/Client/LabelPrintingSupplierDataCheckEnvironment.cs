/*
 * Describes the label-printing context to the supplier data check. Of its six properties, only
 * Source returns a value.
 */
using System;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintingSupplierDataCheckEnvironment : ISupplierDataCheckEnvironment
    {
        public SupplierDataCheckSource Source
        {
            get { return SupplierDataCheckSource.LabelPrinting; }
        }

        /// <summary>
        /// StoreType, IdStore, IdStoreIn, IdStoreOut and DocumentDate each throw
        /// NotSupportedException when read. A check run with this environment must therefore read
        /// nothing from it except Source.
        /// </summary>
        public string StoreType
        {
            get { throw new NotSupportedException("LabelPrintingSupplierDataCheckEnvironment doesn't support StoreType property"); }
        }

        public long IdStore
        {
            get { throw new NotSupportedException("LabelPrintingSupplierDataCheckEnvironment doesn't support IdStore property"); }
        }

        public long IdStoreIn
        {
            get { throw new NotSupportedException("LabelPrintingSupplierDataCheckEnvironment doesn't support IdStoreIn property"); }
        }

        public long IdStoreOut
        {
            get { throw new NotSupportedException("LabelPrintingSupplierDataCheckEnvironment doesn't support IdStoreOut property"); }
        }

        public DateTime DocumentDate
        {
            get { throw new NotSupportedException("LabelPrintingSupplierDataCheckEnvironment doesn't support DocumentDate property"); }
        }
    }
}
