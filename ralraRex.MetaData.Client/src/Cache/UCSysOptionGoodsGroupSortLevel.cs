/*
 * Edits the sort levels of one goods-group sort kind in a grid bound to a BindingList.
 * Object2Control fills the list with the given objects, and the grid edits those objects in place.
 * Control2Object commits the pending edit and hands the objects back, stamped with this control's
 * kind.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Уровни сортировки по группам товаров одного вида сортировки (таблица: группа, уровень,
    /// использовать).
    /// </summary>
    public class UCSysOptionGoodsGroupSortLevel : UserControl
    {
        private readonly EGoodsGroupSortType sortType;
        private readonly BindingList<SysOptionGoodsGroupSortLevel> levels = new BindingList<SysOptionGoodsGroupSortLevel>();
        private readonly DataGridView grid = new DataGridView();

        public UCSysOptionGoodsGroupSortLevel(EGoodsGroupSortType sortType)
        {
            this.sortType = sortType;
            Dock = DockStyle.Fill;
            grid.Dock = DockStyle.Fill;
            // Columns are declared by hand and bound by DataPropertyName, so these names must
            // match the properties of SysOptionGoodsGroupSortLevel.
            grid.AutoGenerateColumns = false;
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "IdGoodsGroup", HeaderText = "Код группы", Width = 90 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "GoodsGroupName", HeaderText = "Группа товаров", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Level", HeaderText = "Уровень", Width = 70 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Use", HeaderText = "Использовать", Width = 90 });
            // Lets the grid add rows; BindingList creates each new item with its parameterless
            // constructor.
            levels.AllowNew = true;
            grid.DataSource = levels;
            Controls.Add(grid);
        }

        public EGoodsGroupSortType SortType
        {
            get { return sortType; }
        }

        /// <summary>Показывает уровни list.</summary>
        public void Object2Control(List<SysOptionGoodsGroupSortLevel> list)
        {
            // The same objects are added, not copies, so edits made in the grid change the
            // caller's items.
            levels.Clear();
            foreach (SysOptionGoodsGroupSortLevel level in list)
                levels.Add(level);
        }

        /// <summary>Добавляет уровни этого вида сортировки в target.</summary>
        public void Control2Object(List<SysOptionGoodsGroupSortLevel> target)
        {
            // Commits the cell being edited so that its value reaches the object before the object
            // is read.
            grid.EndEdit();
            foreach (SysOptionGoodsGroupSortLevel level in levels)
            {
                level.SortType = (int)sortType;
                // target is appended to, not cleared, so several controls, one per kind, can fill
                // one list.
                target.Add(level);
            }
        }
    }
}
