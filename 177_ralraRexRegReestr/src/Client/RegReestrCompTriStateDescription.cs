/*
 * Pairs a RegReestrCompTriState value with a Russian display label ("Все", "Да", "Нет") so the
 * three-way choice can be shown in a list and compared by state rather than by instance. Matches
 * applies a chosen state to a boolean importance flag.
 */
using System;

namespace ralraRex.RegReestr.Client
{
    public class RegReestrCompTriStateDescription
    {
        private readonly RegReestrCompTriState type;
        private string description;

        /// <summary>
        /// Unknown enum values throw ArgumentOutOfRangeException, so every instance carries one of
        /// the three known labels.
        /// </summary>
        public RegReestrCompTriStateDescription(RegReestrCompTriState type)
        {
            this.type = type;
            switch (type)
            {
                case RegReestrCompTriState.All:
                    description = "Все";
                    break;

                case RegReestrCompTriState.Important:
                    description = "Да";
                    break;

                case RegReestrCompTriState.NotImportant:
                    description = "Нет";
                    break;

                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public RegReestrCompTriState Type
        {
            get { return type; }
        }

        public string Description
        {
            get { return description; }
        }

      
        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Two separately built Important descriptions are equal because only the wrapped state is
        /// compared; any other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var val = obj as RegReestrCompTriStateDescription;
            return val != null ? val.type == type : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Important keeps only true flags and NotImportant only false ones. All is not a filter
        /// here and throws, so callers must skip filtering for All before calling.
        /// </summary>
        public static bool Matches(bool important, RegReestrCompTriState compTriState)
        {
            switch (compTriState)
            {
                case RegReestrCompTriState.Important:
                    return important;

                case RegReestrCompTriState.NotImportant:
                    return !important;

                case RegReestrCompTriState.All:
                default:
                    throw new ArgumentOutOfRangeException("compTriState");

            }
        }
    }
}
