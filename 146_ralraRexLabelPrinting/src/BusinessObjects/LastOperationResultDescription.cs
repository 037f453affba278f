/*
 * Pairs a LastOperationResult with its Russian caption for display, and checks whether a raw
 * integer names a defined result.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LastOperationResultDescription
    {
        private LastOperationResult lastOperationResult;

        private string description;

        public LastOperationResult Type
        {
            get { return lastOperationResult; }
        }

        public string Description
        {
            get { return description; }
        }

        public LastOperationResultDescription(LastOperationResult lastOperationResult)
        {
            this.lastOperationResult = lastOperationResult;
            // ItemPrinted and ItemNotPrinted get captions; any other value leaves description
            // null, so ToString returns null for it.
            switch (lastOperationResult)
            {
                case LastOperationResult.ItemPrinted:
                    description = "Выполнено";
                    break;
                case LastOperationResult.ItemNotPrinted:
                    description = "Не выполнено";
                    break;
            }
        }

        /// <summary>
        /// Scans every defined member and compares its integer value. The result is true only for
        /// numbers that map to a named member, so a number with no member gives false.
        /// </summary>
        public static bool isValid(int value)
        {
            Array items = Enum.GetValues(typeof(LastOperationResult));
            foreach (LastOperationResult type in items)
            {
                if ((int)type == value)
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equality is by wrapped value. A non-wrapper or null falls to reference equality and is
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var description = obj as LastOperationResultDescription;
            if (description != null)
            {
                return description.lastOperationResult == lastOperationResult;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
