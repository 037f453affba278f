/*
 * Maps an IsInternalBarcode value to a Russian display label and parses text back into that enum,
 * with equality based on the wrapped enum value.
 */
using System;

namespace ralraRex.Dictionary.Client.Store {
    public class IsInternalBarcodeDescription {
        private IsInternalBarcode isInternalBarcode;
        private string description;

        public IsInternalBarcode IsInternalBarcode {
            get {
                return isInternalBarcode;
            }
        }

        public String Description {
            get {
                return description;
            }
        }

        /// <summary>
        /// Matches code against each enum member's name, ignoring case; null, empty or unmatched
        /// text falls back to Yes. For example "NO" returns No, "maybe" returns Yes.
        /// </summary>
        public static IsInternalBarcode GetInternalBarcode(string code) {
            if (string.IsNullOrEmpty(code)) {
                return IsInternalBarcode.Yes;
            }

            var enumValues = Enum.GetValues(typeof(IsInternalBarcode));
            foreach (IsInternalBarcode enumValue in enumValues) {
                if (enumValue.ToString().ToLower() == code.ToLower()) {
                    return enumValue;
                }
            }

            return IsInternalBarcode.Yes;
        }

        /// <summary>
        /// Only Yes and No get a label; any other enum value leaves description null, so ToString
        /// returns null.
        /// </summary>
        public IsInternalBarcodeDescription(IsInternalBarcode reasonType) {
            this.isInternalBarcode = reasonType;

            switch (isInternalBarcode) {
                case IsInternalBarcode.Yes:
                    description = "Да";
                    break;
                case IsInternalBarcode.No:
                    description = "Нет";
                    break;
            }
        }

        public override string ToString() {
            return description;
        }

        /// <summary>
        /// Two descriptions are equal when they wrap the same enum value; any other object falls
        /// back to object's reference equality.
        /// </summary>
        public override bool Equals(object obj) {
            IsInternalBarcodeDescription isInternalBarcodeDescr = obj as IsInternalBarcodeDescription;
            if (isInternalBarcodeDescr != null) {
                return isInternalBarcodeDescr.IsInternalBarcode == this.IsInternalBarcode;
            }

            return base.Equals(obj);
        }
    }
}
