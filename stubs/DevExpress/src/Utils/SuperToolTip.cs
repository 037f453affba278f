// Stand-in for DevExpress.Utils.SuperToolTip: a hint made of a title and text items.
using System.Collections.Generic;
using System.Text;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
        public DefaultBoolean AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }

        /// <summary>The hint as plain text, one line an item.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (BaseToolTipItem i in Items) sb.AppendLine(i.Text);
            return sb.ToString().TrimEnd();
        }
    }
}
