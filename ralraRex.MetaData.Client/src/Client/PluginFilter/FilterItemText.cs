/*
 * A text filter condition. The trimmed content of a text box is turned into a LIKE pattern by
 * Utils.LikeFilter, using the ELikeTextOption given at construction, and written into one grid
 * parameter.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.PluginFilter
{
    /// <summary>
    /// Текстовое условие: параметр получает шаблон LIKE из введённого текста (пусто - NULL).
    /// </summary>
    public class FilterItemText : IFilterItem
    {
        private readonly TextBox textBox = new TextBox { Width = 180 };
        private readonly string parameter;
        private readonly ELikeTextOption likeOption;

        public FilterItemText(string text, string parameter, ELikeTextOption likeOption)
        {
            Text = text;
            this.parameter = parameter;
            this.likeOption = likeOption;
        }

        public string Text { get; private set; }

        /// <summary>Поле ввода текста.</summary>
        public TextBox TextBox
        {
            // Exposed as a TextBox so callers can use text-box members without casting Control.
            get { return textBox; }
        }

        public Control Control
        {
            get { return textBox; }
        }

        public void Apply(IGridController grid)
        {
            // Because the text is trimmed, input of only spaces counts as empty and sends null.
            string value = textBox.Text.Trim();
            grid.SetParameterValue(parameter, value.Length == 0 ? null : Utils.LikeFilter(likeOption, value));
        }

        public void Clear()
        {
            textBox.Clear();
        }
    }
}
