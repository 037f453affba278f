/*
 * Wraps a TypeOfDelay with a display text and a boolean form, where true means calendar days and
 * false means bank days. Both constructors end by calling GetDescription, which sets Description
 * and Value from the enum.
 */
namespace ralraRex.Contracts.BusinessObjects
{
    public class TypeOfDelayDescription
    {
        public TypeOfDelayDescription(TypeOfDelay typeOfDelay)
        {
            TypeOfDelay = typeOfDelay;
            GetDescription();
        }

        public TypeOfDelayDescription(bool value)
        {
            TypeOfDelay = value ? TypeOfDelay.CalendarDays : TypeOfDelay.BankDays;
            GetDescription();
        }

        public bool Value { get; private set; }

        public string Description { get; private set; }

        public TypeOfDelay TypeOfDelay { get; private set; }

        private void GetDescription()
        {
            // An enum value other than these two cases leaves Description null and Value false.
            switch (TypeOfDelay)
            {
                case TypeOfDelay.CalendarDays:
                    Description = "Календарные дни";
                    Value = true;
                    break;
                case TypeOfDelay.BankDays:
                    Description = "Банковские дни";
                    Value = false;
                    break;
            }
        }

        public override string ToString()
        {
            return Description;
        }

        public override bool Equals(object obj)
        {
            var x = obj as TypeOfDelayDescription;
            // Two instances are equal when their TypeOfDelay matches. Any other kind of object
            // falls back to reference equality.
            return x == null ? base.Equals(obj) : x.TypeOfDelay == TypeOfDelay;
        }
    }
}
