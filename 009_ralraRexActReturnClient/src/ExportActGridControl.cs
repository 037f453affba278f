/*
 * A DevExpress grid control that lists return-to-contractor acts in four columns: a check box, the
 * date, the number and an "exported" flag shown as text. The check states live in a separate
 * ArrayList indexed by list-source row index, kept parallel to the grid's IList data source.
 * AddItem is the only method that grows both lists together. The unbound-column handler reads and
 * writes that buffer for the grid, and the display-text handler derives the exported text from
 * IS_SEND. A click, Space or Return flips the state of the focused row.
 */
using DevExpress.XtraGrid.Views.Base;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using System;
using System.Collections;
using System.Windows.Forms;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Контрол отображения списка документов
    /// </summary>
    public class ExportActGridControl : Controls.ralraRexGridEdit
    {
        #region Объявление контролов

        /// <summary>
        /// colChecked and colExported are unbound: their FieldName matches no property of the act,
        /// so their values come from the event handlers below.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colChecked;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDocNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colExported;

        #endregion

        private System.ComponentModel.IContainer components = null;

        public ExportActGridControl()
        {
            this.InitializeComponent();
        }

        /// <summary> Освободить все используемые ресурсы. </summary>
        /// <param name="disposing">Истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Инициализация компонентов

        private void InitializeComponent()
        {
            this.colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExported = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(472, 176);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView1.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gridView1.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView1.BestFitMaxRowCount = 4;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChecked,
            this.colDate,
            this.colDocNumber,
            this.colExported});
            this.gridView1.HorzScrollStep = 4;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            // 
            // colChecked
            // 
            this.colChecked.Caption = "?";
            this.colChecked.FieldName = "colChecked";
            this.colChecked.Name = "colChecked";
            this.colChecked.OptionsFilter.AllowAutoFilter = false;
            this.colChecked.OptionsFilter.AllowFilter = false;
            this.colChecked.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colChecked.Visible = true;
            this.colChecked.VisibleIndex = 0;
            this.colChecked.Width = 20;
            // 
            // colDate
            // 
            this.colDate.Caption = "Дата";
            this.colDate.FieldName = "DATE";
            this.colDate.Name = "colDate";
            this.colDate.OptionsColumn.AllowEdit = false;
            this.colDate.OptionsColumn.ReadOnly = true;
            this.colDate.OptionsFilter.AllowAutoFilter = false;
            this.colDate.OptionsFilter.AllowFilter = false;
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 1;
            this.colDate.Width = 41;
            // 
            // colDocNumber
            // 
            this.colDocNumber.Caption = "Номер";
            this.colDocNumber.FieldName = "MNEMOCODE";
            this.colDocNumber.Name = "colDocNumber";
            this.colDocNumber.OptionsColumn.AllowEdit = false;
            this.colDocNumber.OptionsColumn.ReadOnly = true;
            this.colDocNumber.OptionsFilter.AllowAutoFilter = false;
            this.colDocNumber.OptionsFilter.AllowFilter = false;
            this.colDocNumber.Visible = true;
            this.colDocNumber.VisibleIndex = 2;
            this.colDocNumber.Width = 47;
            // 
            // colExported
            // 
            this.colExported.Caption = "Экспортирован";
            this.colExported.FieldName = "colExported";
            this.colExported.Name = "colExported";
            this.colExported.OptionsColumn.AllowEdit = false;
            this.colExported.OptionsColumn.ReadOnly = true;
            this.colExported.OptionsFilter.AllowAutoFilter = false;
            this.colExported.OptionsFilter.AllowFilter = false;
            this.colExported.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colExported.Visible = true;
            this.colExported.VisibleIndex = 3;
            this.colExported.Width = 99;
            // 
            // ExportActGridControl
            // 
            this.Name = "ExportActGridControl";
            this.Size = new System.Drawing.Size(472, 176);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();

        }
        #endregion

        #region Свойства класса

        /// <summary>
        /// Доступ к внутреннему компоненту
        /// </summary>
        public DevExpress.XtraGrid.GridControl InnerGridControl { get { return gridControl1; } }

        #endregion

        #region Обработка событий DevExpress

        #region Обработчики набора/извлечения данных о состоянии CheckEdit

        /// <summary>
        /// Установка/извлечение состояния чекбокса в ячейках столбца
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (gridView1.DataSource == null) return;
            int count = (gridView1.DataSource as IList).Count;
            // The guard keeps the list-source index inside the data source before the state buffer
            // is touched.
            if ((e.ListSourceRowIndex < 0) || (e.ListSourceRowIndex >= count)) return;
            if (e.Column.Equals(colChecked))
            {
                if (e.IsGetData)
                {
                    // The buffer can be shorter than the data source when rows arrive without
                    // AddItem; then a read leaves the cell empty and a write is dropped.
                    if (itemsCheckedState.Count > e.ListSourceRowIndex)
                        e.Value = itemsCheckedState[e.ListSourceRowIndex];
                }
                else
                {
                    if (itemsCheckedState.Count > e.ListSourceRowIndex)
                        itemsCheckedState[e.ListSourceRowIndex] = e.Value;
                }
                // Only colChecked is served here; colExported gets its text from
                // gridView1_CustomColumnDisplayText.
                return;
            }
        }

        #endregion

        /// <summary>
        /// Установка состояния для элемента
        /// </summary>
        public void SetItemCheckState(int index, bool state)
        {
            // The index is a list-source index, the same one used by itemsCheckedState, not a
            // visual row position.
            if ((index < 0) || (index >= itemsCheckedState.Count))
                throw new ArgumentOutOfRangeException("index", index, string.Empty);

            itemsCheckedState[index] = state;
            // The list-source index is turned into a row handle so that only that row is
            // repainted.
            int rowIndex = gridView1.GetRowHandle(index);
            gridView1.RefreshRow(rowIndex);
        }
        /// <summary>
        /// Получение состояния для элемента
        /// </summary>
        public bool GetItemCheckState(int index)
        {
            if ((index < 0) || (index >= itemsCheckedState.Count))
                throw new ArgumentOutOfRangeException("index", index, string.Empty);

            // The cast expects a bool, which is what the methods of this class store.
            return (bool)itemsCheckedState[index];
        }

        /// <summary>
        /// Установка состояния для всех элементов
        /// </summary>
        public void SetItemsCheckState(bool state)
        {
            for (int i = 0; i < itemsCheckedState.Count; i++)
                itemsCheckedState[i] = state;
            // RefreshData makes every row re-read its unbound value after the bulk change.
            gridView1.RefreshData();
        }

        /// <summary>
        /// Добавить элемент в список
        /// </summary>
        public void AddItem(object item, bool check)
        {
            // With no data source there is no list to add to, so the call does nothing.
            if (gridView1.DataSource == null) return;
            if (item == null) return;

            ActReturnToContractor actReturn = item as ActReturnToContractor;
            bool recordExist = false;
            // Duplicates are found by ID_ACT_RETURN_TO_CONTRACTOR. For example, adding an act
            // whose ID is already listed shows a warning and leaves both lists unchanged.
            foreach (ActReturnToContractor itemActReturn in gridView1.DataSource as IList)
                if (itemActReturn.ID_ACT_RETURN_TO_CONTRACTOR == actReturn.ID_ACT_RETURN_TO_CONTRACTOR)
                {
                    recordExist = true;
                    break;
                }


            if (recordExist)
            {
                System.Windows.Forms.MessageBox.Show("Документ уже присутствует в списке!", "еФарма 2", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // IList.Add returns the new item's position, and inserting the state at that same
                // index keeps the two lists aligned.
                int index = ((IList)gridView1.DataSource).Add(item);
                itemsCheckedState.Insert(index, check);
                var lastds = gridView1.DataSource;
                // Clearing and then restoring the same data source makes the grid rebind and show
                // the added row.
                gridControl1.DataSource = null;
                gridControl1.DataSource = lastds;
                gridView1.BestFitColumns();
            }
        }

        #endregion

        #region Буфер состояний чекбоксов

        private IList itemsCheckedState = new ArrayList();

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            gridView1.BestFitColumns();
        }

        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (gridView1.DataSource == null) return;
            int count = (gridView1.DataSource as IList).Count;
            if ((e.ListSourceRowIndex < 0) || (e.ListSourceRowIndex >= count)) return;

            ActReturnToContractor actReturn = (gridView1.DataSource as IList)[e.ListSourceRowIndex] as ActReturnToContractor;
            if (actReturn == null)
                return;
            // An IS_SEND of 1 shows "Да"; any other value shows "Нет".
            if (e.Column.Equals(colExported))
                e.DisplayText = (actReturn.IS_SEND == 1) ? "Да" : "Нет";
        }

        #region события, на выбор строки

        private void UpdateCheckState()
        {
            ActReturnToContractor actReturn =
                gridView1.GetRow(gridView1.FocusedRowHandle) as ActReturnToContractor;
            if (actReturn != null)
            {
                // The focused row handle is mapped to its list-source index, which is the state
                // index whatever the current sort order of the rows.
                int stateIndex = gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
                this.itemsCheckedState[stateIndex] = !((bool)this.itemsCheckedState[stateIndex]);
                // RefreshData repaints the check box with the toggled value.
                gridView1.RefreshData();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            UpdateCheckState();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyData includes modifier keys, so Shift+Space or Ctrl+Return does not toggle.
            if (e.KeyData == Keys.Space || e.KeyData == Keys.Return)
            {
                UpdateCheckState();
            }
        }
        #endregion

    }

}
