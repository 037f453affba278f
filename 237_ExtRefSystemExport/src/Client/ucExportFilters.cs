/*
 * Manages the export filters of one export settings object in a list box with Add, Edit and Delete
 * buttons, and double-clicking an entry also edits it. Init copies the filter references into the
 * private list and shows each FilterDescription, so the list and the list box line up index by
 * index. Every change updates both at the same position. New filters come from
 * settings.Exporter.CreateNewFilter, and adding or editing goes through ShowFilter, a modal form
 * that hosts the filter's own settings control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Список фильтров выгрузки справочной системы: добавление (фильтр создаёт модуль выгрузки),
    /// изменение в окне с контролом фильтра и удаление. Держит свою копию списка.
    /// </summary>
    public class ucExportFilters : UserControl
    {
        private readonly List<IExportFilter> filters = new List<IExportFilter>();
        private readonly ListBox lbFilters = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        /// <summary>
        /// Null until Init and again after Clear; AddFilter does nothing while it is null.
        /// </summary>
        private ExportSettings settings;

        public ucExportFilters()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
            Button bAdd = new Button { Text = "Добавить" };
            Button bEdit = new Button { Text = "Изменить" };
            Button bDelete = new Button { Text = "Удалить" };
            bAdd.Click += delegate { AddFilter(); };
            bEdit.Click += delegate { EditFilter(lbFilters.SelectedIndex); };
            bDelete.Click += delegate { DeleteFilter(lbFilters.SelectedIndex); };
            lbFilters.DoubleClick += delegate { EditFilter(lbFilters.SelectedIndex); };
            buttons.Controls.AddRange(new Control[] { bAdd, bEdit, bDelete });
            Controls.Add(lbFilters);
            Controls.Add(buttons);
        }

        public List<IExportFilter> Filters
        {
            get { return filters; }
        }

        public void Clear()
        {
            settings = null;
            filters.Clear();
            lbFilters.Items.Clear();
        }

        public void Init(List<IExportFilter> source, ExportSettings settings)
        {
            Clear();
            this.settings = settings;
            // The filter objects themselves are shared with the source list, so edits made through
            // the dialog change them there too.
            filters.AddRange(source);
            foreach (IExportFilter filter in filters)
                lbFilters.Items.Add(filter.FilterDescription);
        }

        private void AddFilter()
        {
            if (settings == null || settings.Exporter == null)
                return;
            IExportFilter filter = settings.Exporter.CreateNewFilter();
            // A filter is kept only when the dialog is confirmed; a null filter or a cancelled
            // dialog leaves both lists unchanged.
            if (filter == null || !ShowFilter(filter))
                return;
            filters.Add(filter);
            lbFilters.Items.Add(filter.FilterDescription);
        }

        private void EditFilter(int index)
        {
            // SelectedIndex is -1 when nothing is selected, and this guard catches that case.
            if (index < 0 || !ShowFilter(filters[index]))
                return;
            // The list box entry is replaced so that a description changed by the dialog is shown.
            lbFilters.Items[index] = filters[index].FilterDescription;
        }

        private void DeleteFilter(int index)
        {
            if (index < 0)
                return;
            filters.RemoveAt(index);
            lbFilters.Items.RemoveAt(index);
        }

        private bool ShowFilter(IExportFilter filter)
        {
            IExportFilterControl ctrl = filter.SettingsControl;
            // Without a settings control the filter is accepted as it is, so Add stores it with no
            // dialog.
            if (ctrl == null)
                return true;
            using (Form form = new Form { Text = "Фильтр выгрузки", Width = 440, Height = 260, StartPosition = FormStartPosition.CenterParent })
            {
                Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                ctrl.LoadSettings(filter);
                ctrl.Control.Dock = DockStyle.Fill;
                form.Controls.Add(ctrl.Control);
                form.Controls.Add(bOk);
                form.AcceptButton = bOk;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return false;
                // Settings are written to the filter only after OK; closing the window any other
                // way leaves the filter untouched.
                ctrl.SaveSettings(filter);
                return true;
            }
        }
    }
}
