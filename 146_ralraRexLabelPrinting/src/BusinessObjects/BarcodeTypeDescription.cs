/*
 * Pairs a BarcodeType value with its Russian caption for display. ToString yields the caption, and
 * Equals matches wrappers that hold the same value.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class BarcodeTypeDescription
    {
        private BarcodeType barcodeType;
        private String description;

        public BarcodeType BarcodeType
        {
            get { return barcodeType; }
        }

        public String Description
        {
            get { return description; }
        }
        public BarcodeTypeDescription(BarcodeType barcodeType)
        {
            this.barcodeType = barcodeType;
            // External, Internal, NotUsed and Code each get a caption. Any other value is accepted
            // without error and leaves description null, so ToString and Description then return
            // null.
            switch (barcodeType)
            {
                case BarcodeType.External:
                    description = "Внешний штрихкод";
                    break;
                case BarcodeType.Internal:
                    description = "Внутренний штрихкод";
                    break;
                case BarcodeType.NotUsed:
                    description = "Не печатать штрихкод";
                    break;
                case BarcodeType.Code:
                    description = "Код товара";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equality is by wrapped value, so a BarcodeTypeDescription built from Code equals any
        /// other built from Code. A non-wrapper argument, or null, goes to reference equality and
        /// is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            BarcodeTypeDescription description = obj as BarcodeTypeDescription;
            if (description != null)
            {
                return description.barcodeType == barcodeType;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
