/*
 * Maps a sex value to a short Russian display label and a one-letter code, and back from that
 * code. Both constructors set Sex first and then call GetDescription, which fills the other two
 * properties from it.
 */
using System;

namespace ralraRex.Employee.BusinessObjects
{
    /// <summary>
    /// Пол
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// мужской
        /// </summary>
        Male = 1,
        /// <summary>
        /// женский
        /// </summary>
        Female = 2,
        /// <summary>
        /// неизвестно
        /// </summary>
        Unknown = 3
    }

    /// <summary>
    /// Описание пола
    /// </summary>
    public class SexDescription
    {
        public SexDescription(Sex sex)
        {
            Sex = sex;

            GetDescription();
        }

        /// <summary>
        /// Matching is exact and case-sensitive: only "M" and "F" are recognised, so null, "m" or
        /// any other text yields Unknown.
        /// </summary>
        public SexDescription(string s)
        {
            Sex = Sex.Unknown;

            if (s == "M") Sex = Sex.Male;
            if (s == "F") Sex = Sex.Female;

            GetDescription();
        }

        #region *Properties*

        public Sex Sex { get; private set; }

        public string Description { get; private set; }

        public string Code { get; private set; }

        #endregion

        #region *Utils*

        /// <summary>
        /// Must run after Sex is set; any value other than Male or Female, including Unknown or an
        /// undefined cast, gives an empty Description and Code.
        /// </summary>
        private void GetDescription()
        {
            switch (Sex)
            {
                case Sex.Male:
                    Description = "Муж"; Code = "M";
                    break;
                case Sex.Female:
                    Description = "Жен"; Code = "F";
                    break;
                default:
                    Description = String.Empty; Code = String.Empty;
                    break;
            }
        }

        public override string ToString()
        {
            return Description;
        }

        /// <summary>
        /// Compares only Sex, so every Unknown instance equals every other; arguments that are not
        /// SexDescription use reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            SexDescription sd = obj as SexDescription;
            if (sd != null)
                return (sd.Sex == Sex);

            return base.Equals(obj);
        }

        #endregion
    }
}
