/*
 * Turns a SupplierDataCheckAction into a displayable object holding the action, a localized
 * description and an upper-case code. Parse and ParseAction map text to an action by
 * case-insensitive enum-name match. Equality and hashing look only at Action, so two instances
 * built from the same action compare equal whatever their text.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck {
    public class SupplierDataCheckActionDescription {
        /// <summary>
        /// Static but filled by the instance constructor, so the table is rebuilt on every
        /// construction and is empty until the first instance exists.
        /// </summary>
        private static Dictionary<SupplierDataCheckAction, string> _actionDescriptions;

        public SupplierDataCheckActionDescription() {
            _actionDescriptions = new Dictionary<SupplierDataCheckAction, string> {
                {SupplierDataCheckAction.None, "Не проверять"},
                {SupplierDataCheckAction.Warn, "Предупреждать"},
                {SupplierDataCheckAction.Lock, "Блокировать"}
            };
        }

        public SupplierDataCheckActionDescription(SupplierDataCheckAction action) : this() {
            Action = action;

            string desc;

            // Any enum value outside the three mapped ones, for example one cast from an unlisted
            // integer, gets the fallback text.
            Description = _actionDescriptions.TryGetValue(action, out desc)
                ? desc
                : "Unknown action";

            // Built from the enum name, so Warn gives "WARN" and Lock gives "LOCK".
            Code = action.ToString().ToUpper();
        }


        public SupplierDataCheckAction Action { get; private set; }

        public string Description { get; private set; }
        public string Code { get; private set; }

        /// <summary>
        /// Compares the text with each enum name ignoring case, so "lock" or "LOCK" yields Lock.
        /// Null, empty or unmatched text falls through to None rather than throwing.
        /// </summary>
        public static SupplierDataCheckAction ParseAction(string action) {
            foreach (var val in Enum.GetValues(typeof(SupplierDataCheckAction))) {
                if (
                    string.Equals(val.ToString(), action,
                        StringComparison.InvariantCultureIgnoreCase)) {
                    return (SupplierDataCheckAction)val;
                }
            }

            return SupplierDataCheckAction.None;
        }

        public static SupplierDataCheckActionDescription Parse(string action) {
            return new SupplierDataCheckActionDescription(ParseAction(action));
        }

        public override string ToString() {
            return Description;
        }

        #region Equality members

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The exact-type test means an instance never equals an instance of a derived type.
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((SupplierDataCheckActionDescription)obj);
        }

        protected bool Equals(SupplierDataCheckActionDescription other) {
            return Action == other.Action;
        }

        /// <summary>
        /// Uses the enum's integer value, consistent with Equals comparing only Action.
        /// </summary>
        public override int GetHashCode() {
            return (int)Action;
        }

        #endregion
    }
}
