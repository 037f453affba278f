using System.Windows.Forms;

namespace ralraRex.Controls
{
    /// <summary>
    /// Команда меню: код, по которому её находит CommandManager, номер значка в ImageList
    /// менеджера, текст пункта меню, текст подсказки и клавиша быстрого вызова.
    /// </summary>
    public class ActionItem
    {
        private readonly string code;
        private readonly int imageIndex;
        private readonly string text;
        private readonly string toolTipText;
        private readonly Keys shortKey;

        public ActionItem(string code, int imageIndex, string text, string toolTipText, Keys shortKey)
        {
            this.code = code;
            this.imageIndex = imageIndex;
            this.text = text;
            this.toolTipText = toolTipText;
            this.shortKey = shortKey;
        }

        public string Code
        {
            get { return code; }
        }

        /// <summary>
        /// Номер значка; -1 - без значка.
        /// </summary>
        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public string Text
        {
            get { return text; }
        }

        public string ToolTip
        {
            get { return toolTipText; }
        }

        public Keys ShortKey
        {
            get { return shortKey; }
        }
    }
}
