/*
 * Keeps an ordered list of DataRowItem rows picked from the plugin form named by Mnemocode and
 * shows them in a list box with add, remove and clear buttons. Rows arrive in two ways:
 * SelectItems opens a fresh plugin view for the user to pick from, and the AddItem overloads look
 * rows up in a lazily created PluginContol grid. Both paths end in AddRowItem, which drops
 * duplicates. Every change rebuilds the list box from items and then goes through
 * OnValuesListChanged, which saves the list to the registry when AllowSaveState is set and raises
 * both change events. The saved list is read back when the window handle is created, and only if
 * the list is still empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Список строк, выбранных из формы плагина Mnemocode: добавление (выбор в форме плагина),
    /// удаление, очистка.
    /// </summary>
    public class UCPluginMultiSelect : UserControl
    {
        /// <summary>Обработчик изменения списка без параметров.</summary>
        public delegate void ValuesListChangedDelegate();

        private readonly GroupBox groupBox = new GroupBox();
        private readonly ListBox listBox = new ListBox();
        private readonly Button buttonAdd = new Button();
        private readonly Button buttonRemove = new Button();
        private readonly Button buttonClear = new Button();
        /// <summary>
        /// The source of truth for the selection, and the list box only mirrors it through
        /// RefreshList. Items returns this same list, so code that changes it directly bypasses the
        /// duplicate check, the list box refresh and the change events.
        /// </summary>
        private readonly List<DataRowItem> items = new List<DataRowItem>();

        public UCPluginMultiSelect()
        {
            listBox.Dock = DockStyle.Fill;
            listBox.SelectionMode = SelectionMode.MultiExtended;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 32 };
            buttonAdd.Text = "+";
            buttonRemove.Text = "-";
            buttonClear.Text = "X";
            foreach (Button button in new[] { buttonAdd, buttonRemove, buttonClear })
            {
                button.Width = 26;
                buttons.Controls.Add(button);
            }
            buttonAdd.Click += (s, e) => SelectItems();
            buttonRemove.Click += (s, e) => RemoveSelected();
            buttonClear.Click += (s, e) => Clear();
            groupBox.Dock = DockStyle.Fill;
            groupBox.Controls.Add(listBox);
            groupBox.Controls.Add(buttons);
            Controls.Add(groupBox);
            // Multi-row selection is on unless the caller turns it off after construction.
            MultiSelect = true;
        }

        /// <summary>Код формы плагина, из которой выбираются строки.</summary>
        public string Mnemocode { get; set; }

        /// <summary>Заголовок списка.</summary>
        public string Caption
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value; }
        }

        /// <summary>Выбор нескольких строк за раз.</summary>
        public bool MultiSelect { get; set; }

        /// <summary>Форму выбора можно закрепить.</summary>
        public bool Pinnable { get; set; }

        /// <summary>Список запоминается между запусками (по коду плагина и имени элемента).</summary>
        public bool AllowSaveState { get; set; }

        /// <summary>Выбранные строки.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataRowItem> Items
        {
            get { return items; }
        }

        /// <summary>Форма плагина, по которой ищутся добавляемые строки; null до SetPluginControl.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PluginFormView PluginContol { get; private set; }

        /// <summary>Перед показом формы выбора (Cancel - не показывать).</summary>
        public event CancelEventHandler BeforePluginShow;

        /// <summary>Список изменился.</summary>
        public event ValuesListChangedEventHandler ValuesListChangedNew;

        /// <summary>Список изменился (без параметров).</summary>
        public event ValuesListChangedDelegate ValuesListChanged;

        /// <summary>Создаёт форму плагина Mnemocode для поиска строк.</summary>
        public void SetPluginControl()
        {
            SetPluginControl(Mnemocode);
        }

        /// <summary>
        /// Disposes any previous plugin view before creating a new one. It also stores mnemocode,
        /// so the parameterless overload and the Grid property reuse it.
        /// </summary>
        public void SetPluginControl(string mnemocode)
        {
            Mnemocode = mnemocode;
            if (PluginContol != null)
                PluginContol.Dispose();
            PluginContol = AppManager.GetPluginView(mnemocode);
        }

        /// <summary>
        /// Recreates the plugin view when there is none or it has been disposed, using the current
        /// Mnemocode. This lets the AddItem overloads work before SetPluginControl has been called.
        /// </summary>
        private GridController Grid
        {
            get
            {
                if (PluginContol == null || PluginContol.IsDisposed)
                    SetPluginControl();
                return PluginContol.Grid();
            }
        }

        public void AddRowItem(DataRowItem item)
        {
            if (item == null)
                return;
            // Duplicate rule: a new item with a Guid matches any item with the same Guid. A new
            // item with an empty Guid matches only on both Id and Code. For example, with (Id 5,
            // empty Guid, Code "A") already listed, adding the same triple is ignored, but (5,
            // empty, "B") is added.
            if (items.Exists(x => (item.Guid != Guid.Empty && x.Guid == item.Guid) || (item.Guid == Guid.Empty && x.Id == item.Id && x.Code == item.Code)))
                return;
            items.Add(item);
            RefreshList();
            OnValuesListChanged();
        }

        /// <summary>Добавляет строку плагина с идентификатором id.</summary>
        public void AddItem(long id)
        {
            // The row is looked up by id in the plugin grid. AddRow ignores a null row, so an
            // unknown id adds nothing and raises no event.
            AddRow(Grid.LoadRowById(id));
        }

        public void AddItem(Guid guid)
        {
            AddRow(Grid.LoadRowByGuid(guid));
        }

        /// <summary>Добавляет строку плагина с кодом code.</summary>
        public void AddItem(string code)
        {
            GridController grid = Grid;
            // Grid data is loaded only if it has not been loaded yet. Only the first row whose
            // code matches, ignoring case, is added; no match adds nothing.
            if (grid.DataSource == null)
                grid.RefreshData();
            foreach (DataRow row in grid.DataSource.Rows)
            {
                if (string.Equals(grid.RowCode(row), code, StringComparison.OrdinalIgnoreCase))
                {
                    AddRow(row);
                    return;
                }
            }
        }

        /// <summary>
        /// Wraps the row together with the controller from the Grid property, so the item is bound
        /// to the lazily created PluginContol grid.
        /// </summary>
        private void AddRow(DataRow row)
        {
            if (row != null)
                AddRowItem(new DataRowItem(Grid, row));
        }

        public void Clear()
        {
            // Returns early on an empty list, so clearing it raises no event and writes nothing to
            // the registry.
            if (items.Count == 0)
                return;
            items.Clear();
            RefreshList();
            OnValuesListChanged();
        }

        private void RemoveSelected()
        {
            // Copies the selection first, because RefreshList rebuilds the list box. The list box
            // holds the DataRowItem instances themselves, so the cast always holds. Removal uses
            // List.Contains, which relies on DataRowItem's Equals.
            List<DataRowItem> selected = new List<DataRowItem>();
            foreach (object item in listBox.SelectedItems)
                selected.Add((DataRowItem)item);
            if (selected.Count == 0)
                return;
            items.RemoveAll(selected.Contains);
            RefreshList();
            OnValuesListChanged();
        }

        /// <summary>Выбор строк в форме плагина и добавление их в список.</summary>
        public void SelectItems()
        {
            // Listeners can set Cancel in BeforePluginShow to stop the picking form before it is
            // created.
            CancelEventArgs cancel = new CancelEventArgs();
            CancelEventHandler before = BeforePluginShow;
            if (before != null)
                before(this, cancel);
            if (cancel.Cancel)
                return;
            // A separate view is created for each pick and disposed afterwards; it is not
            // PluginContol. It uses Mnemocode as it is at call time.
            using (PluginFormView view = AppManager.GetPluginView(Mnemocode))
            {
                view.Pinnable = Pinnable;
                view.Show(MultiSelect ? ESelectMode.Multi : ESelectMode.Single);
                // Nothing is added unless the user confirmed the selection. Each picked row goes
                // through AddRowItem, so duplicates are skipped, and every added row raises its
                // own change event and registry write.
                if (!view.SelectResult)
                    return;
                GridController grid = view.Grid();
                foreach (DataRow row in grid.SelectedRows())
                    AddRowItem(new DataRowItem(grid, row));
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate stop the list box from repainting while it is rebuilt. Any
        /// current list box selection is lost.
        /// </summary>
        private void RefreshList()
        {
            listBox.BeginUpdate();
            listBox.Items.Clear();
            foreach (DataRowItem item in items)
                listBox.Items.Add(item);
            listBox.EndUpdate();
        }

        private string StateKey
        {
            // The registry key combines Mnemocode with the control's Name. For example, Mnemocode
            // "X" and Name "sel" give MultiSelect\X\sel. Two controls with the same name on the
            // same plugin form therefore share saved state.
            get { return string.Format(@"MultiSelect\{0}\{1}", Mnemocode, Name); }
        }

        /// <summary>Восстанавливает сохранённый список (AllowSaveState).</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Restoring is skipped when items are already present, so rows added before the handle
            // existed are never replaced. A restore raises no change events and writes nothing
            // back.
            if (!AllowSaveState || Utils.IsDesignMode(this) || string.IsNullOrEmpty(Mnemocode) || items.Count > 0)
                return;
            string saved = Utils.RegistryLoad(StateKey, null);
            if (string.IsNullOrEmpty(saved))
                return;
            foreach (string line in saved.Split('\n'))
            {
                // The saved format has one item per line, with fields Id|Guid|Code|Text. The split
                // limit of 4 lets Text itself contain '|'. Lines with fewer than four fields are
                // skipped.
                string[] parts = line.Split(new[] { '|' }, 4);
                if (parts.Length == 4)
                    items.Add(new DataRowItem(Utils.GetLong(parts[0]), Utils.GetGuid(parts[1]), parts[2], parts[3]));
            }
            RefreshList();
        }

        protected virtual void OnValuesListChanged()
        {
            if (AllowSaveState && !string.IsNullOrEmpty(Mnemocode))
            {
                List<string> lines = new List<string>();
                foreach (DataRowItem item in items)
                    lines.Add(string.Join("|", item.Id.ToString(), item.Guid.ToString(), item.Code ?? string.Empty, (item.Text ?? string.Empty).Replace('\n', ' ')));
                Utils.RegistrySave(StateKey, string.Join("\n", lines.ToArray()));
            }
            // Both events fire after the save. ValuesListChangedNew receives the live items list,
            // not a copy made here.
            ValuesListChangedEventHandler handler = ValuesListChangedNew;
            if (handler != null)
                handler(this, new ValuesListChangedEventArgs(items));
            ValuesListChangedDelegate simple = ValuesListChanged;
            if (simple != null)
                simple();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the plugin view created by SetPluginControl or the Grid property.
            if (disposing && PluginContol != null)
                PluginContol.Dispose();
            base.Dispose(disposing);
        }
    }
}
