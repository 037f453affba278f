using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Условие "колонка FieldName среди выбранных строк справочника Mnemocode" (по ключу или
    /// GUID). Со связующей таблицей условие идёт через неё: колонка среди LinkTableForeignId
    /// (или FieldName) строк LinkTableName, у которых LinkTableId среди выбранных.
    /// </summary>
    public class MultiSelectFilter : Filter
    {
        private readonly TextBox textBox;
        private readonly List<DataRowItem> selected = new List<DataRowItem>();

        public MultiSelectFilter()
        {
            textBox = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
            Button select = new Button { Text = "...", Dock = DockStyle.Right, Width = 24 };
            Button clear = new Button { Text = "x", Dock = DockStyle.Right, Width = 24 };
            Controls.Add(textBox);
            Controls.Add(clear);
            Controls.Add(select);
            Height = textBox.PreferredHeight;
            select.Click += delegate { SelectRows(); };
            clear.Click += delegate { Reset(); };
        }

        public string Mnemocode { get; set; }
        public string FieldName { get; set; }
        public string LinkTableName { get; set; }
        public string LinkTableId { get; set; }
        public string LinkTableForeignId { get; set; }
        public bool UseGuid { get; set; }

        protected virtual ESelectMode SelectMode
        {
            get { return ESelectMode.Multi; }
        }

        public List<DataRowItem> Selected
        {
            get { return selected; }
        }

        private void SelectRows()
        {
            using (PluginFormView form = AppManager.GetPluginView(Mnemocode))
            {
                form.Show(SelectMode);
                if (!form.SelectResult)
                    return;
                IGridController grid = form.Grid(0);
                SetSelected(grid.SelectedRows().Select(r => new DataRowItem(grid, r)));
            }
        }

        public void SetSelected(IEnumerable<DataRowItem> items)
        {
            selected.Clear();
            selected.AddRange(items.Where(i => i != null));
            textBox.Text = string.Join("; ", selected.Select(i => i.Text));
            DoFilterChanged();
        }

        private string Keys()
        {
            return string.Join(", ", selected.Select(i => UseGuid ? "'" + i.Guid + "'" : i.Id.ToString()));
        }

        public override string WhereSection
        {
            get
            {
                if (selected.Count == 0)
                    return null;
                if (string.IsNullOrEmpty(LinkTableName))
                    return string.Format("{0} IN ({1})", FieldName, Keys());
                return string.Format("{0} IN (SELECT {1} FROM dbo.{2} WHERE {3} IN ({4}))",
                    FieldName, string.IsNullOrEmpty(LinkTableForeignId) ? FieldName : LinkTableForeignId, LinkTableName, LinkTableId, Keys());
            }
        }

        public override void Reset()
        {
            SetSelected(new DataRowItem[0]);
        }

        /// <summary>Выбранные строки: "ключ;guid;текст" через перевод строки.</summary>
        public override string ToXML()
        {
            return string.Join("\n", selected.Select(i => string.Format("{0};{1};{2}", i.Id, i.Guid, i.Text)));
        }

        public override void FromXML(string xml)
        {
            List<DataRowItem> items = new List<DataRowItem>();
            foreach (string line in (xml ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(new[] { ';' }, 3);
                long id;
                Guid guid;
                if (parts.Length == 3 && long.TryParse(parts[0], out id) && Guid.TryParse(parts[1], out guid))
                    items.Add(new DataRowItem(id, guid, null, parts[2]));
            }
            SetSelected(items);
        }
    }

    /// <summary>
    /// Условие по одной выбранной строке справочника.
    /// </summary>
    public class SingleSelectFilter : MultiSelectFilter
    {
        protected override ESelectMode SelectMode
        {
            get { return ESelectMode.Single; }
        }
    }
}
