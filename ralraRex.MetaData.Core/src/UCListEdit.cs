/*
 * Edits a list of objects: the list box mirrors a private working copy in the same order, and the
 * property grid shows the selected object. Initialize copies the caller's list and GetEditValue
 * returns another copy, so additions, deletions and moves only reach the caller through the
 * result. Both copies are shallow, so property edits change the shared objects at once.
 * RefreshForm rebuilds the list box after every change and keeps the selection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Редактор списка объектов: список слева, свойства выбранного объекта справа, кнопки
    /// добавления (по одному из допустимых типов), удаления и перемещения. Правится копия
    /// списка; результат даёт GetEditValue.
    /// </summary>
    public class UCListEdit : UserControl
    {
        private readonly ListBox listBox;
        private readonly PropertyGrid propertyGrid;
        private readonly ToolStrip toolStrip;
        private readonly ToolStripDropDownButton buttonAdd;
        private readonly ToolStripButton buttonEdit;
        private readonly ToolStripButton buttonDelete;
        private readonly ToolStripButton buttonUp;
        private readonly ToolStripButton buttonDown;
        private Type[] types = new Type[0];
        /// <summary>
        /// The working copy's order is the display order, and the list box's selected index is used
        /// directly as an index into it.
        /// </summary>
        private ArrayList items = new ArrayList();

        public UCListEdit()
        {
            toolStrip = new ToolStrip();
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            buttonAdd = new ToolStripDropDownButton("Добавить");
            buttonEdit = new ToolStripButton("Изменить");
            buttonDelete = new ToolStripButton("Удалить");
            buttonUp = new ToolStripButton("Выше");
            buttonDown = new ToolStripButton("Ниже");
            buttonEdit.Click += delegate { EditSelected(); };
            buttonDelete.Click += delegate { DeleteSelected(); };
            buttonUp.Click += delegate { MoveSelected(-1); };
            buttonDown.Click += delegate { MoveSelected(1); };
            toolStrip.Items.AddRange(new ToolStripItem[] { buttonAdd, buttonEdit, buttonDelete, new ToolStripSeparator(), buttonUp, buttonDown });

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            listBox = new ListBox();
            listBox.Dock = DockStyle.Fill;
            // Without integral height, the list fills the docked area exactly instead of snapping
            // to whole rows.
            listBox.IntegralHeight = false;
            listBox.SelectedIndexChanged += delegate { propertyGrid.SelectedObject = listBox.SelectedItem; };
            listBox.DoubleClick += delegate { EditSelected(); };
            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Fill;
            // Refreshing after a property edit updates the item text, which the list box takes
            // from each object's ToString.
            propertyGrid.PropertyValueChanged += delegate { RefreshForm(); };
            split.Panel1.Controls.Add(listBox);
            split.Panel2.Controls.Add(propertyGrid);

            // The split is added before the tool strip, so the strip, later in the collection, is
            // docked first and takes the top edge, and the filled split gets the rest.
            Controls.Add(split);
            Controls.Add(toolStrip);
            Size = new Size(400, 300);
        }

        /// <summary>
        /// Добавлен новый элемент (уже в списке).
        /// </summary>
        public event EditItemDelegate NewItem;

        /// <summary>
        /// Команда «Изменить» для выбранного элемента.
        /// </summary>
        public event EditItemDelegate EditItem;

        /// <summary>
        /// Создание нового элемента; без обработчика элемент создаётся по выбранному типу.
        /// </summary>
        public event CreateItemDelegate CreateItem;

        /// <summary>
        /// Выбранный элемент; null, если ничего не выбрано.
        /// </summary>
        public object SelectedObject
        {
            get { return listBox.SelectedItem; }
        }

        /// <summary>
        /// Задаёт допустимые типы новых элементов и список для правки (правится его копия).
        /// </summary>
        public void Initialize(Type[] types, IList list)
        {
            this.types = types ?? new Type[0];
            // ArrayList copies only references, so the items themselves are shared with the
            // caller's list.
            items = list == null ? new ArrayList() : new ArrayList(list);
            buttonAdd.DropDownItems.Clear();
            foreach (Type type in this.types)
            {
                // A per-iteration copy gives each menu entry's handler its own type.
                Type itemType = type;
                ToolStripMenuItem item = new ToolStripMenuItem(type.Name);
                item.Click += delegate { AddItem(itemType); };
                buttonAdd.DropDownItems.Add(item);
            }
            RefreshForm();
        }

        /// <summary>
        /// Текущий список элементов в порядке показа.
        /// </summary>
        public ArrayList GetEditValue()
        {
            // A new list is returned each time, so later edits in the control do not change a list
            // already handed out.
            return new ArrayList(items);
        }

        /// <summary>
        /// Делает элемент выбранным.
        /// </summary>
        public void SelectItem(object item)
        {
            int index = items.IndexOf(item);
            if (index >= 0)
                listBox.SelectedIndex = index;
        }

        /// <summary>
        /// Перерисовывает список (после изменения элементов).
        /// </summary>
        public void RefreshForm()
        {
            object selected = listBox.SelectedItem;
            listBox.BeginUpdate();
            listBox.Items.Clear();
            foreach (object item in items)
                listBox.Items.Add(item);
            listBox.EndUpdate();
            // Contains compares with Equals; if the selected item is gone, the first item is
            // selected instead, or nothing when the list is empty.
            if (selected != null && items.Contains(selected))
                listBox.SelectedItem = selected;
            else if (listBox.Items.Count > 0)
                listBox.SelectedIndex = 0;
            propertyGrid.SelectedObject = listBox.SelectedItem;
            propertyGrid.Refresh();
        }

        private void AddItem(Type type)
        {
            // A CreateItem handler replaces creation for every menu entry, whatever type was
            // picked; otherwise the type needs a public parameterless constructor. A null result
            // adds nothing.
            object item = CreateItem != null ? CreateItem(this) : Activator.CreateInstance(type);
            if (item == null)
                return;
            items.Add(item);
            if (NewItem != null)
                NewItem(item);
            RefreshForm();
            // RefreshForm kept the previous selection, so the new item is selected explicitly.
            listBox.SelectedItem = item;
        }

        private void EditSelected()
        {
            if (listBox.SelectedItem != null && EditItem != null)
            {
                EditItem(listBox.SelectedItem);
                // The refresh after the handler shows any changes it made to the item.
                RefreshForm();
            }
        }

        private void DeleteSelected()
        {
            int index = listBox.SelectedIndex;
            if (index < 0)
                return;
            items.RemoveAt(index);
            RefreshForm();
            // Keeps the selection at the same position or on the new last item, e.g. deleting
            // index 2 of 3 selects index 1.
            if (items.Count > 0)
                listBox.SelectedIndex = Math.Min(index, items.Count - 1);
        }

        private void MoveSelected(int offset)
        {
            int index = listBox.SelectedIndex;
            int target = index + offset;
            // Moves past either end are ignored, e.g. index 0 with offset -1; index 1 of 3 with
            // offset 1 ends at index 2.
            if (index < 0 || target < 0 || target >= items.Count)
                return;
            object item = items[index];
            items.RemoveAt(index);
            items.Insert(target, item);
            RefreshForm();
            listBox.SelectedIndex = target;
        }
    }
}
