/*
 * Shows roles as rows against one column per value of the TPermissions enum. Each cell shows a
 * check image when the role's mask holds all of that value's bits, and a click toggles those bits.
 * The constructor fills a map from description to value, and the columns are built by enumerating
 * that map. Fill adds subitems by enumerating the same map, so subitem n matches column n. Drawing
 * and clicking look up a cell's value by its column header text.
 */
namespace ralraRex.QueryExecutor.Client
{
    using BusinessObject;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Элемент пользовательского интерфейса, отображающий разрешения для TRole
    /// </summary>
    public partial class PermissionsUserControl<TRole, TPermissions> : UserControl where TRole : class, IRole
    {
        /// <summary>
        /// Keys are the enum descriptions, which also serve as column header text. A duplicate
        /// description makes Add throw in GetPermissions.
        /// </summary>
        private readonly Dictionary<string, int> _permissions = new Dictionary<string, int>();
        private IList<TRole> _source;

        /// <summary>
        /// Инициализирует экземпляр класса PermissionsUserControl
        /// </summary>
        public PermissionsUserControl()
        {
            InitializeComponent();

            // GetPermissions depends on Enum.GetValues and an int cast, so only enum types are
            // accepted.
            if (!typeof(TPermissions).IsEnum)
            {
                throw new InvalidOperationException();
            }

            // Every row uses image 0, and the image width is added to the role column's width.
            listView.SmallImageList = new ImageList();
            listView.SmallImageList.Images.AddRange(new Image[] {Properties.Resources.Users});

            GetPermissions();
            GetColumns();

            listView.ColumnWidthChanged += ListViewColumnWidthChanged;
            listView.DrawColumnHeader += ListViewDrawColumnHeader;
            listView.DrawSubItem += ListViewDrawSubItem;
            listView.DrawItem += ListViewDrawItem;
            listView.MouseDown += ListViewMouseDown;
            listView.OwnerDraw = true;
        }


        /// <summary>
        /// Возвращает и задает источник для списка ролей для отбражения
        /// </summary>
        public IList<TRole> Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
                // Setting Source, even to the same list, rebuilds every row. Later changes to the
                // list stay hidden until Source is set again.
                Fill();
            }
        }

        /// <summary>
        /// Наполняет lisView данными
        /// </summary>
        private void Fill()
        {
            listView.Items.Clear();

            // A null or empty source leaves the role column's width and Tag unchanged.
            if (_source == null || _source.Count == 0)
            {
                return;
            }

            var maxField = "";

            foreach (TRole iRole in _source)
            {
                ListViewItem item = new ListViewItem();
                item.Text = iRole.ToString();
                item.ImageIndex = 0;
                // Keeps the longest text by character count, e.g. "Admin" (5) over "Ops" (3), to
                // size the role column.
                if (maxField.Length < item.Text.Length)
                {
                    maxField = item.Text;
                }
                item.Tag = iRole;
                // One blank subitem per permission keeps subitem indices aligned with column
                // indices for the mouse handler.
                foreach (KeyValuePair<string, int> s in _permissions)
                {
                    ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = "";
                    item.SubItems.Add(subItem);
                }
                listView.Items.Add(item);
            }

            listView.Columns[0].Width = QueryExecutorUtils.GetTextWidth(maxField, listView.Font) + listView.SmallImageList.ImageSize.Width;
            // The width is stored as a minimum, which ListViewColumnWidthChanged restores when the
            // user narrows the column.
            listView.Columns[0].Tag = listView.Columns[0].Width;
        }

        /// <summary>
        /// Заполняет доступные разрешения
        /// </summary>
        private void GetPermissions()
        {
            Type enumType = typeof(TPermissions);
            Array enumValues = Enum.GetValues(enumType);
            string[] descriptions = QueryExecutorUtils.GetEnumDescriptions(enumType);

            _permissions.Clear();

            // Pairs descriptions[i] with the i-th enum value, so both arrays must be in the same
            // order and descriptions at least as long.
            for (int i = 0; i < enumValues.Length; i++)
                _permissions.Add(descriptions[i], (int) enumValues.GetValue(i));
        }

        /// <summary>
        /// Инициализирует колонки для отображения ролей и разрешений
        /// </summary>
        private void GetColumns()
        {
            listView.Columns.Clear();

            ColumnHeader mainColumn = new ColumnHeader();
            mainColumn.Text = @"Роль";
            mainColumn.DisplayIndex = 0;
            listView.Columns.Add(mainColumn);

            var currentDisplayIndex = 0;
            foreach (KeyValuePair<string, int> s in _permissions)
            {
                ColumnHeader permissionColumn = new ColumnHeader();
                permissionColumn.Text = s.Key;
                // Each header's text width is also stored in Tag as that column's minimum width.
                permissionColumn.Width = QueryExecutorUtils.GetTextWidth(permissionColumn.Text, listView.Font);
                permissionColumn.Tag = permissionColumn.Width;
                permissionColumn.DisplayIndex = ++currentDisplayIndex;
                listView.Columns.Add(permissionColumn);
            }
        }

        #region ListViewDrawHandler

        private void ListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // A column with no Tag has no minimum; the role column gets its Tag only after a
            // non-empty Fill.
            if (listView.Columns[e.ColumnIndex].Tag == null)
            {
                return;
            }
            var i = (int) listView.Columns[e.ColumnIndex].Tag;
            if (listView.Columns[e.ColumnIndex].Width < i)
            {
                // This assignment raises the event again, but the width now equals the minimum, so
                // the handler stops there.
                listView.Columns[e.ColumnIndex].Width = i;
            }
        }

        private static void ListViewDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private static void ListViewDrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        private void ListViewDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.DrawDefault = true;
                return;
            }
            TRole role = e.Item.Tag as TRole;
            if (role == null)
            {
                return;
            }
            int perm = _permissions[listView.Columns[e.ColumnIndex].Text];
            // A cell is checked only if all the value's bits are set. For example, mask 6 with
            // value 2 gives 2, so it is checked; mask 6 with value 5 gives 4, so it is not.
            Image image = (role.Permissions & perm) == perm ? Properties.Resources.CheckGreen : Properties.Resources.CheckEmpty;
            // x1 is the vertical offset and x2 the horizontal one, each centring the image; a
            // 20-pixel cell with a 16-pixel image gives Y + 2.
            int x1 = e.Bounds.Y + e.Bounds.Height/2 - image.Height/2;
            int x2 = e.Bounds.X + e.Bounds.Width/2 - image.Width/2;
            // Selected rows are filled before the image is drawn, so the selection still shows in
            // owner-drawn cells.
            if ((e.ItemState & ListViewItemStates.Selected) != 0)
            {
                using (Brush backBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaption)))
                {
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                }
            }
            e.Graphics.DrawImage(image, x2, x1);
        }

        private void ListViewMouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = listView.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            TRole role = item.Tag as TRole;
            if (role == null)
            {
                return;
            }

            ListViewItem.ListViewSubItem subItem = item.GetSubItemAt(e.X, e.Y);
            if (subItem == null)
            {
                return;
            }

            int indx = item.SubItems.IndexOf(subItem);
            // Index 0 is the role name, which holds no permission.
            if (indx == 0)
            {
                return;
            }

            int perm = _permissions[listView.Columns[indx].Text];
            // If all the bits are set, XOR clears exactly them; otherwise OR sets them. So a
            // partly set value becomes fully set, e.g. mask 4 with value 6 gives 6.
            if ((role.Permissions & perm) == perm)
            {
                role.Permissions = role.Permissions ^ perm;
            }
            else
            {
                role.Permissions = role.Permissions | perm;
            }
            // Only the clicked cell is repainted to show its new state.
            listView.Invalidate(subItem.Bounds);
        }

        #endregion
    }
}
