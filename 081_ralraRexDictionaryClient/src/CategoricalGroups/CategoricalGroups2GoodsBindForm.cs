/*
 * Binds goods to categorical groups through three stacked grids: groups on top, the goods of the
 * current group in the middle, and all goods at the bottom. The constructor only wires events, so
 * the grids stay empty until Init loads the group and goods lists from _bl into the two cached
 * fields and shows filtered views of them. Moving to another group reloads the middle grid from
 * _bl, and every toolbar click or hotkey goes to a shared Add, Edit or Delete method. Each of
 * those methods checks an enable property, and SetControlsState copies the same properties onto
 * the buttons after each change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.GoodsConcurrence;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    public partial class CategoricalGroups2GoodsBindForm : Form
    {
        /// <summary>
        /// Single business-logic object used for every load, save and delete on this form.
        /// </summary>
        private readonly CATEGORICAL_GROUPS_BL _bl = new CATEGORICAL_GROUPS_BL();
        /// <summary>
        /// Full goods list from the last RefreshGoods; ApplyGoodsFilter filters this cached copy
        /// without calling _bl, so new server data only appears after a refresh.
        /// </summary>
        private List<GOODS_2_CATEGORICAL_GROUPS> goods;
        /// <summary>
        /// Full group list from the last RefreshCategoricalGroups, filtered locally in the same way
        /// as goods.
        /// </summary>
        private List<CATEGORICAL_GROUP> groups;

        public CategoricalGroups2GoodsBindForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it subscribes to the inner BindingSource and
            // DataGridView of table editors that are created there.
            InitEvets();
        }

        private void InitEvets()
        {
            // Only the group grid's CurrentChanged reloads another grid, the middle one; the other
            // two CurrentChanged handlers just update button state.
            tecCategoricalGroups.BindingSource.CurrentChanged +=OnTecCategoricalGroupsCurrentChanged;
            tecCategoricalGroups.DataGridView.KeyDown += OnTecCategoricalGroupsKeyDown;
            // Enter and Leave on each grid toggle bold on its caption label, so the user can see
            // which pane has focus.
            tecCategoricalGroups.DataGridView.Enter += OnGridEnter;
            tecCategoricalGroups.DataGridView.Leave += OnGridLeave;
            tecGoods2CategorialGroups.BindingSource.CurrentChanged +=OnTecGoods2CategorialGroupsCurrentChanged;
            tecGoods2CategorialGroups.DataGridView.KeyDown += OnTecGoods2CategorialGroupsKeyDown;
            tecGoods2CategorialGroups.DataGridView.Enter += OnGridEnter;
            tecGoods2CategorialGroups.DataGridView.Leave += OnGridLeave;
            tecGoods.BindingSource.CurrentChanged +=OnTecGoodsCurrentChanged;
            tecGoods.DataGridView.KeyDown += OnTecGoodsKeyDown;
            tecGoods.DataGridView.CellFormatting +=TecGoodsCellFormatting;
            tecGoods.DataGridView.Enter += OnGridEnter;
            tecGoods.DataGridView.Leave += OnGridLeave;
        }

        public void Init()
        {
            RefreshCategoricalGroups();
            RefreshGoods();
            // Runs last so button state reflects the freshly bound grids.
            SetControlsState();
        }

        private void RefreshGoods()
        {
            goods = _bl.GoodsList();
            ApplyGoodsFilter();
        }

        private void ApplyGoodsFilter()
        {
            // The text is trimmed and lowercased before it is split; GetGoods returns the whole
            // cached list when no keywords come back.
            var filter = tbGoodsFilter.Text.Trim().ToLower();
            var keyWords = Concurence.SplitIntoKeywords(filter);
            tecGoods.DataSource = GetGoods(keyWords);
        }

        /// <summary>
        /// A row passes only when every keyword matches one of its Keywords. A keyword that parses
        /// as an int must equal a row keyword exactly, ignoring case; any other keyword only needs
        /// to appear inside one. Example: keywords "12" and "asp" match a row with keywords "12"
        /// and "aspirin", but not one with "123" and "aspirin".
        /// </summary>
        private object GetGoods(string[] ss)
        {
            if (ss.Length>0)
            {
                return goods
                    .Where(g => ss.All(k =>
                                           {
                                               int result;
                                               return int.TryParse(k, out result)
                                                          ? g.Keywords.Any(
                                                              s =>
                                                              s.Equals(k, StringComparison.InvariantCultureIgnoreCase))
                                                          : g.Keywords.Any(
                                                              s =>
                                                              s.IndexOf(k,
                                                                        StringComparison.
                                                                            InvariantCultureIgnoreCase) >= 0);
                                           }))
                               .ToList();
            }
            // With no keywords the cached list itself is bound, not a copy.
            return goods;
        }

        private void RefreshCategoricalGroups()
        {
            groups=_bl.CategoricalGroupsList();
            ApplyGroupsFilter();
        }

        private void ApplyGroupsFilter()
        {
            var filter = tbCategoricalGroupsFilter.Text.Trim().ToLower();
            var keyWords = Concurence.SplitIntoKeywords(filter);
            tecCategoricalGroups.DataSource = GetGroups(keyWords);
        }

        /// <summary>
        /// Uses the same all-keywords rule as GetGoods, with exact match for numbers and substring
        /// match otherwise, applied to the group list.
        /// </summary>
        private object GetGroups(string[] ss)
        {
            if (ss.Length>0)
            {
                return groups.Where(
                    g => ss.All(k =>
                                    {
                                        int result;
                                        return int.TryParse(k, out result)
                                                   ? g.Keywords.Any(
                                                       s => s.Equals(k, StringComparison.InvariantCultureIgnoreCase))
                                                   : g.Keywords.Any(s=>s.IndexOf(k,StringComparison.InvariantCultureIgnoreCase)>=0);
                                    }))
                    .ToList();
            }
            return groups;
        }

        private void RefreshGoodsInGroup()
        {
            // Cast of Current, which is null when the group grid has no current row.
            var categoricalGroup = (CATEGORICAL_GROUP)tecCategoricalGroups.BindingSource.Current;
            // Reads from _bl on every call, so the middle grid always shows server state and has
            // no local filter.
            tecGoods2CategorialGroups.DataSource = _bl.Goods2CategoricalGroupsList(categoricalGroup);
        }

        private void OnGridEnter(object sender, EventArgs e)
        {
            SetFontStyle(sender, FontStyle.Bold);
        }

        private void OnGridLeave(object sender, EventArgs e)
        {
            SetFontStyle(sender, FontStyle.Regular);
        }

        /// <summary>
        /// Builds a new Font from the label's current one with only the style changed; a sender
        /// that matches none of the grids leaves every label as it is.
        /// </summary>
        private void SetFontStyle(object sender, FontStyle fontStyle)
        {
            if (sender == tecGoods.DataGridView)
            {
                GoodsLabel.Font = new Font(GoodsLabel.Font, fontStyle);
            }
            if (sender == tecGoods2CategorialGroups.DataGridView)
            {
                CategoricalGoodsLabel.Font = new Font(CategoricalGoodsLabel.Font, fontStyle);
            }
            if (sender == tecCategoricalGroups.DataGridView || sender==tecCategoricalGroups)
            {
                CategoricalGroupsLabel.Font = new Font(CategoricalGroupsLabel.Font, fontStyle);
            }
        }

        private void OnTecCategoricalGroupsKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Down moves focus to the middle grid. SuppressKeyPress keeps the grid from also
            // handling the key, for example moving down a row.
            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                tecGoods2CategorialGroups.DataGridView.Select();
                e.SuppressKeyPress = true;
            }

            // Delete goes through DelCategorialGroup, which still asks for confirmation.
            if (e.KeyData==Keys.Delete)
            {
                DelCategorialGroup();
                e.SuppressKeyPress = true;
            }
            // Enter opens the new-group dialog instead of moving to the next row.
            if (e.KeyData == Keys.Return)
            {
                AddCategoricalGroup();
                e.SuppressKeyPress = true;
            }

        }

        private void OnTecCategoricalGroupsCurrentChanged(object sender, EventArgs e)
        {
            RefreshGoodsInGroup();
            SetControlsState();
        }

        /// <summary>
        /// Ctrl+Up and Ctrl+Down chain the three grids vertically from this middle one, and Delete
        /// removes the selected goods from the current group.
        /// </summary>
        private void OnTecGoods2CategorialGroupsKeyDown(object sender, KeyEventArgs e)
        {
            //Ctrl+Up
            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                tecCategoricalGroups.DataGridView.Select();
                e.SuppressKeyPress = true;
            }
            //Ctrl+Down
            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                tecGoods.DataGridView.Select();
                e.SuppressKeyPress = true;
            }
            //Del
            if(e.KeyData==Keys.Delete)
            {
                DelGoodsFromCategorialGroup();
                e.SuppressKeyPress = true;
            }

        }

        private void OnTecGoods2CategorialGroupsCurrentChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void OnTecGoodsKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                tecGoods2CategorialGroups.DataGridView.Select();
                e.SuppressKeyPress = true;
            }
            // Enter adds the selected goods to the current group, the keyboard equivalent of
            // tsbAdd2Group.
            if (e.KeyData==Keys.Return)
            {
                AddGoods2CategoricalGroup();
                e.SuppressKeyPress = true;
            }
        }

        private void OnTecGoodsCurrentChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }


        /// <summary>
        /// Runs on every CellFormatting event, so _bl is queried each time a goods cell is
        /// formatted. Goods that already belong to any group are shown green, and the row's
        /// ErrorText lists those groups.
        /// </summary>
        void TecGoodsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var item=tecGoods.BindingSource[e.RowIndex];
            // Skips anything that is not a goods row, such as a null entry.
            if (item == null||!(item is GOODS_2_CATEGORICAL_GROUPS))return;

            var goods2Group = (GOODS_2_CATEGORICAL_GROUPS) item;

            var list = _bl.GoodsCategoricalGroups(goods2Group.ID_GOODS_GLOBAL);
            if (list.Count>0)
            {
                e.CellStyle.BackColor = Color.LightGreen;
                e.CellStyle.SelectionBackColor = Color.DarkGreen;
                tecGoods.DataGridView.Rows[e.RowIndex].ErrorText = GetCatgoricalGroupsName(list);
            }
        }

        /// <summary>
        /// Example with groups A and B: the builder holds "Входит в:  A,", newline, " B,", newline.
        /// Cutting at the last comma leaves "Входит в:  A," newline " B". A list with no groups has
        /// no comma and returns just the prefix.
        /// </summary>
        private string GetCatgoricalGroupsName(IEnumerable<CATEGORICAL_GROUP> list)
        {
            var sb=new StringBuilder("Входит в: ");
            foreach (var categoricalGroup in list)
            {
                sb.AppendLine(string.Format(" {0},", categoricalGroup.NAME));
            }

            var result=sb.ToString();
            var pos=result.LastIndexOf(",", StringComparison.Ordinal);
            return pos<0?result:result.Substring(0, pos);
        }

        private void TsbAddCategoricalGroupClick(object sender, EventArgs e)
        {
            // Rechecks the enable property even though the button is disabled the same way; the
            // keyboard paths call the shared methods directly.
            if (!tsbAddCategoricalGroupEnabled)return;
            AddCategoricalGroup();
        }

        private void TsbEditCategoricalGroupClick(object sender, EventArgs e)
        {
            if(!TsbEditCategoricalGroupEnabled)return;
            var categoricalGroup = (CATEGORICAL_GROUP)tecCategoricalGroups.BindingSource.Current;
            EditCategoricalGroups(categoricalGroup);
        }

        private void TsbDelCategoricalGroupClick(object sender, EventArgs e)
        {
            DelCategorialGroup();
        }

        private void TsbRefreshCategoricalGroupClick(object sender, EventArgs e)
        {
            RefreshCategoricalGroups();
        }

        private void TsbAdd2GroupClick(object sender, EventArgs e)
        {
            AddGoods2CategoricalGroup();
        }

        private void TsbAdd2NewGroupClick(object sender, EventArgs e)
        {
            AddGoods2NewCategoricalGroup();
        }

        private void TsbRefreshGoodsClick(object sender, EventArgs e)
        {
            RefreshGoods();
        }

        /// <summary>
        /// Only edits in the BONUS column are saved, immediately after each edit ends, keyed by the
        /// goods ID and the edited bonus value.
        /// </summary>
        private void TecGoods2CategorialGroupsGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var column = tecGoods2CategorialGroups.DataGridView.Columns[e.ColumnIndex];
            if (column == null || column.DataPropertyName != "BONUS")
            {
                return;
            }
            // DataBoundItem gives the edited row's object, whose BONUS already holds the committed
            // value.
            var item=(GOODS_2_CATEGORICAL_GROUPS)tecGoods2CategorialGroups.DataGridView.Rows[e.RowIndex].DataBoundItem;
            if (item!=null)
            {
                _bl.SaveBonus(item.ID_GOODS_GLOBAL, item.BONUS);
            }
        }

        /// <summary>
        /// Opens the new-group dialog and adds the selected goods to the created group. It stops if
        /// the dialog was cancelled (null) or if the group still has an empty ID after saving.
        /// </summary>
        private void AddGoods2NewCategoricalGroup()
        {
            if (!TsbAdd2NewGroupEnabled)return;
            var categoricalGroup = AddCategoricalGroup();
            if(categoricalGroup==null||categoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL==Guid.Empty)return;
            AddGoods2CategoricalGroup(categoricalGroup);
        }

        /// <summary>
        /// Adds each selected goods row on its own. A failure is logged and remembered instead of
        /// aborting, so the remaining rows are still tried. The middle grid is refreshed once, and
        /// one message then lists every goods name that failed.
        /// </summary>
        private void AddGoods2CategoricalGroup(CATEGORICAL_GROUP categoricalGroup)
        {
            var errorList=new List<GOODS_2_CATEGORICAL_GROUPS>();
            foreach (DataGridViewRow dataGridViewRow in tecGoods.DataGridView.SelectedRows)
            {
                // Maps the grid row to its bound object by row index in the BindingSource.
                var goods2CategorialGroups=(GOODS_2_CATEGORICAL_GROUPS)tecGoods.BindingSource[dataGridViewRow.Index];
                try
                {
                    _bl.AddGoods2CategoricalGroups(categoricalGroup, goods2CategorialGroups);
                }
                catch (Exception ex)
                {
                    Logger.ErrorException(ex);
                    errorList.Add(goods2CategorialGroups);
                }
            }
            RefreshGoodsInGroup();
            SetControlsState();

            if (errorList.Count>0)
            {
                ShowErrorInfo(errorList);
            }
        }

        private void ShowErrorInfo(IEnumerable<GOODS_2_CATEGORICAL_GROUPS> errorList)
        {
            var sb=new StringBuilder("Не удалось добавить следующие товары:\n");
            foreach (var goods2CategoricalGroups in errorList)
            {
                sb.AppendLine(goods2CategoricalGroups.GOODS_NAME);
            }
            Logger.ShowInfo(sb.ToString());
        }

        /// <summary>
        /// Target is the current row of the group grid; the enable check guarantees both a current
        /// group and a current goods row.
        /// </summary>
        private void AddGoods2CategoricalGroup()
        {
            if (!TsbAdd2GroupEnabled)
            {
                return;
            }

            var categoricalGroup = (CATEGORICAL_GROUP) tecCategoricalGroups.BindingSource.Current;
            AddGoods2CategoricalGroup(categoricalGroup);
        }

        private CATEGORICAL_GROUP AddCategoricalGroup()
        {
            // Load with Guid.Empty supplies the object for a new group, which the dialog edits in
            // place and which is saved only on OK.
            var categorialGroup = _bl.Load(Guid.Empty);

            using (var f=new CategoricalGroupsForm())
            {
                f.Init(categorialGroup);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _bl.Save(categorialGroup);
                }
                else
                {
                    // Cancel returns null, which AddGoods2NewCategoricalGroup treats as "do
                    // nothing".
                    return null;
                }
            }
            RefreshCategoricalGroups();
            // After reloading, the new group is looked up with IndexOf in the rebound list and
            // made current, which also fires the CurrentChanged refresh of the middle grid.
            tecCategoricalGroups.BindingSource.Position = tecCategoricalGroups.BindingSource.IndexOf(categorialGroup);
            SetControlsState();
            return categorialGroup;
        }

        /// <summary>
        /// The dialog edits the passed object in place and it is saved only on OK. The list is
        /// reloaded from _bl whether or not the dialog was confirmed.
        /// </summary>
        private void EditCategoricalGroups(CATEGORICAL_GROUP categoricalGroup)
        {
            
            using (var f=new CategoricalGroupsForm())
            {
                f.Init(categoricalGroup);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _bl.Save(categoricalGroup);
                }
            }
            RefreshCategoricalGroups();
            tecCategoricalGroups.BindingSource.Position = tecCategoricalGroups.BindingSource.IndexOf(categoricalGroup);
            SetControlsState();
        }

        /// <summary>
        /// Removes every selected row of the middle grid from the current group one by one, then
        /// refreshes the middle grid once.
        /// </summary>
        private void DelGoodsFromCategorialGroup()
        {
            if (!TsbDelGoodsFromGroupEnabled)return;
            var categoricalGroup = (CATEGORICAL_GROUP)tecCategoricalGroups.BindingSource.Current;
            foreach (DataGridViewRow dataGridViewRow in tecGoods2CategorialGroups.DataGridView.SelectedRows)
            {
                var goods2CategorialGroups=(GOODS_2_CATEGORICAL_GROUPS)tecGoods2CategorialGroups.BindingSource[dataGridViewRow.Index];
                _bl.DeleteGoodsFromCategoricalGroups(categoricalGroup, goods2CategorialGroups);
            }
            RefreshGoodsInGroup();
            SetControlsState();
        }

        /// <summary>
        /// Only a Yes answer deletes; after deletion the group list is reloaded from _bl.
        /// </summary>
        private void DelCategorialGroup()
        {
            if (!TsbDelCategoricalGroupEnabled)
            {
                return;
            }

            var categorialGroup = (CATEGORICAL_GROUP) tecCategoricalGroups.BindingSource.Current;
            var message = string.Format("Вы уверены, что хотите удать категорийную группу {0}?", categorialGroup.NAME);
            if (MessageBox.Show(message, "Внимание!", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            _bl.DeleteCategoricalGroups(categorialGroup);
            RefreshCategoricalGroups();
            SetControlsState();
        }

        /// <summary>
        /// Copies every enable property onto its toolbar button; called after each action that
        /// changes the lists or the current rows.
        /// </summary>
        private void SetControlsState()
        {
            tsbAddCategoricalGroup.Enabled = tsbAddCategoricalGroupEnabled;
            tsbEditCategoricalGroup.Enabled = TsbEditCategoricalGroupEnabled;
            tsbDelCategoricalGroup.Enabled = TsbDelCategoricalGroupEnabled;
            tsbAdd2Group.Enabled = TsbAdd2GroupEnabled;
            tsbAdd2NewGroup.Enabled = TsbAdd2NewGroupEnabled;
            tsbDelGoodsFromGroup.Enabled = TsbDelGoodsFromGroupEnabled;
            tsbHelp.Enabled = TsbHelpEnabled;
        }

        private bool tsbAddCategoricalGroupEnabled
        {
            // Adding a group needs no selection, so the button is always enabled.
            get { return true; }
        }

        private bool TsbEditCategoricalGroupEnabled
        {
            get { return tecCategoricalGroups.BindingSource.Current != null; }
        }

        private bool TsbDelCategoricalGroupEnabled
        {
            get { return tecCategoricalGroups.BindingSource.Current != null; }
        }

        private bool TsbAdd2GroupEnabled
        {
            // Adding to an existing group needs both a current group and a current goods row.
            get { return tecCategoricalGroups.BindingSource.Current != null && tecGoods.BindingSource.Current!=null; }
        }

        private bool TsbAdd2NewGroupEnabled
        {
            // Needs only a goods row, because the group is created during the action.
            get { return tecGoods.BindingSource.Current != null; }
        }

        private bool TsbDelGoodsFromGroupEnabled
        {
            get
            {
                return tecGoods2CategorialGroups.BindingSource.Current != null &&
                       tecCategoricalGroups.BindingSource.Current != null;
            }
        }

        private bool TsbHelpEnabled
        {
            // Help needs a current row in the middle grid, whose goods ID is used for the query.
            get { return tecGoods2CategorialGroups.BindingSource.Current != null; }
        }

        private void TsbDelGoodsFromGroupClick(object sender, EventArgs e)
        {
            DelGoodsFromCategorialGroup();
        }

        private void TsbHelpClick(object sender, EventArgs e)
        {
            if (!TsbHelpEnabled)return;
            ShowHelp();
        }

        private void TsbRefreshGoods2ClassifierClick(object sender, EventArgs e)
        {
            RefreshGoodsInGroup();
            SetControlsState();
        }

        private void ShowHelp()
        {
            // Asks _bl for the list tied to the current middle-grid goods and shows it in
            // GoodsInformarionForm.
            var goods2Group = (GOODS_2_CATEGORICAL_GROUPS) tecGoods2CategorialGroups.BindingSource.Current;
            var goodsSoldList=_bl.SoldGoodsList(goods2Group.ID_GOODS_GLOBAL);
            GoodsInformarionForm.ShowForm(goodsSoldList);

        }

        /// <summary>
        /// The filter is applied only on Enter, not on each keystroke.
        /// </summary>
        private void TbGoodsFilterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData==Keys.Return)
            {
                ApplyGoodsFilter();
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The group filter is likewise applied on Enter only.
        /// </summary>
        private void TbCategoricalGroupsFilterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData==Keys.Return)
            {
                ApplyGroupsFilter();
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Clears the editors' built-in context menus and enables multi-select on the two goods
        /// grids only, so one group stays current. FullRowSelect is needed because the add and
        /// delete loops read SelectedRows, which only holds wholly selected rows. Header text is
        /// kept on one line.
        /// </summary>
        private void CategoricalGroups2GoodsBindFormLoad(object sender, EventArgs e)
        {
            tecCategoricalGroups.ContextMenuGrid.Items.Clear();
            tecGoods2CategorialGroups.ContextMenuGrid.Items.Clear();
            tecGoods.ContextMenuGrid.Items.Clear();
            tecGoods2CategorialGroups.DataGridView.MultiSelect = true;
            tecGoods.DataGridView.MultiSelect = true;
            tecCategoricalGroups.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods2CategorialGroups.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecCategoricalGroups.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods2CategorialGroups.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

        }
    }
}
