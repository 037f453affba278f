/*
 * Turns the text typed into a lookup filter box into a SQL condition over the columns a derived
 * control names, and raises RefreshData when the user asks for a search. Derived controls supply
 * only the column list. The control builds the condition, and a subscriber learns when to requery
 * through the event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ExpandedRangeImport.Client.Interfases;

namespace ralraRex.ExpandedRangeImport.Client.Controls
{
    /// <summary>
    /// Фильтр справочника по подстроке: условие LIKE по колонкам наследника, объединённое через OR.
    /// Enter в поле или кнопка "Найти" вызывают RefreshData.
    /// </summary>
    public abstract class FilterUserControl : UserControl, ISqlExpressionControl
    {
        private readonly TextBox textFilter = new TextBox();
        private readonly Button buttonFind = new Button();

        public event EventHandler RefreshData;

        protected FilterUserControl()
        {
            Label label = new Label { Text = "Фильтр:", AutoSize = true, Left = 3, Top = 7 };
            textFilter.SetBounds(60, 4, 300, 20);
            textFilter.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                    OnRefreshData();
            };
            buttonFind.Text = "Найти";
            buttonFind.SetBounds(366, 3, 75, 23);
            buttonFind.Click += delegate { OnRefreshData(); };
            Controls.AddRange(new Control[] { label, textFilter, buttonFind });
        }

        /// <summary>
        /// Колонки, в которых ищется текст фильтра.
        /// </summary>
        protected abstract string[] FilterColumns { get; }

        public string FilterText
        {
            get { return textFilter.Text; }
            set { textFilter.Text = value; }
        }

        public string GetSqlExpression()
        {
            // Surrounding spaces are trimmed. An empty or blank filter yields an empty string
            // instead of a condition.
            string text = textFilter.Text.Trim();
            if (text.Length == 0)
                return string.Empty;
            // Кавычки удваиваются, символы шаблона LIKE экранируются скобками.
            string pattern = text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
            List<string> conditions = new List<string>();
            foreach (string column in FilterColumns)
                conditions.Add(string.Format("{0} LIKE N'%{1}%'", column, pattern));
            // With columns NAME and CODE the result is (NAME LIKE N'%x%' OR CODE LIKE N'%x%'). The
            // parentheses keep the OR group together when it is joined to other terms.
            return "(" + string.Join(" OR ", conditions.ToArray()) + ")";
        }

        /// <summary>
        /// Clears only the text and does not raise RefreshData.
        /// </summary>
        public void Reset()
        {
            textFilter.Text = string.Empty;
        }

        protected virtual void OnRefreshData()
        {
            if (RefreshData != null)
                RefreshData(this, EventArgs.Empty);
        }
    }
}
