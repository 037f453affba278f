/*
 * Puts a search-by-name box at the top of a plugin form and passes its text to every grid on that
 * form as a LIKE parameter whenever the form reloads data. Initialize must run first, because it
 * supplies the form that both the Enter handler and RefreshData use. Pressing Enter asks the form
 * to refresh, and the form then calls RefreshData to push the current text to its grids.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.StockFilter.New.ARMFilters
{
    /// <summary>
    /// Фильтр формы выбора товара на кассе: строка поиска по названию; текст уходит таблицам
    /// формы параметром @FILTER_TEXT (в виде LIKE '%текст%'), Enter обновляет форму.
    /// </summary>
    public class GoodsFilter : UserControl, IPluginComponent
    {
        /// <summary>
        /// Each grid on the form gets this parameter, so its query must declare it by exactly this
        /// name.
        /// </summary>
        public const string FilterParameterName = "@FILTER_TEXT";

        private readonly TextBox textBox;
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public GoodsFilter()
        {
            textBox = new TextBox { Dock = DockStyle.Fill };
            Controls.Add(textBox);
            Height = textBox.PreferredHeight + 6;
            Dock = DockStyle.Top;
            // Enter is marked handled and its key press is suppressed, so the text box never
            // receives it as a typed character. The refresh only happens when the form is a
            // PluginFormView; with any other form, Enter does nothing.
            textBox.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                e.Handled = e.SuppressKeyPress = true;
                ralraRex.MetaData.Client.PluginFormView view = pluginForm as ralraRex.MetaData.Client.PluginFormView;
                if (view != null)
                    view.RefreshForm();
            };
        }

        public string FilterText
        {
            get { return textBox.Text; }
            // A null value becomes an empty string, so the getter and the Trim in RefreshData
            // never see null.
            set { textBox.Text = value ?? string.Empty; }
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
        }

        /// <summary>У фильтра нет параметров в метаданных.</summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
            if (pluginForm == null)
                return;
            string text = FilterText.Trim();
            // Whitespace-only text counts as no filter and sends DBNull. For example, "  aspirin "
            // is trimmed to "aspirin" and passed through LikeFilter with the Both option.
            object value = text.Length == 0 ? (object)DBNull.Value : Utils.LikeFilter(ELikeTextOption.Both, text);
            // Grids are numbered from 0 until Grid(i) returns null, and every grid gets the same
            // value.
            for (int i = 0; pluginForm.Grid(i) != null; i++)
                pluginForm.Grid(i).SetParameterValue(FilterParameterName, value);
        }
    }
}
