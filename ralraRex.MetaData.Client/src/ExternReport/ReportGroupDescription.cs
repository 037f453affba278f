/*
 * Wraps a ReportGroup so that lists and combo boxes show its description text, which comes from
 * Utils.GetEnumDescription.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Название группы отчётов (так группа записана в настройках отчётов).
    /// </summary>
    public class ReportGroupDescription
    {
        private readonly ReportGroup group;

        public ReportGroupDescription(ReportGroup group)
        {
            this.group = group;
        }

        public ReportGroup Group
        {
            get { return group; }
        }

        public string Description
        {
            get { return Utils.GetEnumDescription(group); }
        }

        /// <summary>
        /// Returns the description so that list controls display it instead of the enum name.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
