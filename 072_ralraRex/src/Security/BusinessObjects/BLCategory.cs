/*
 * Holds a name and a full-name pair, each with a display name, and can be built empty or from both
 * values.
 */
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	public class BLCategory
	{
        protected string name;
        protected string fullName;
        
        public BLCategory()
        {
        }

        /// <summary>
        /// Stores both strings as given, without any null or empty check.
        /// </summary>
        public BLCategory(string name, string fullName)
        {
            this.name = name;
            this.fullName = fullName;
        }

        [DisplayNameEx("Название")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DisplayNameEx("Полное название")]
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }
    }
}
