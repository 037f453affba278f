/*
 * Grid actions for supplier codes. Add, copy and edit open a modal edit form and refresh the grid
 * when it closes with OK. Delete asks for confirmation and removes the row through the
 * GOODS_CODE_BL business object. Another action opens a log view filtered by the row's goods,
 * contractor and code. Each action pairs Execute with an IsEnabled check on the grid controller
 * and current row, and a row style paints rows red when DATE_DELETED holds a value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Common;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.GoodsCode
{
    /// <summary>
    /// Добавление, копирование, редактирование кода поставщика
    /// </summary>
    public class EditFormAction : PluginAction
    {
        /// <summary>
        /// Set once in the constructor; it decides how the form is initialised and which IsEnabled
        /// rule applies.
        /// </summary>
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // The using block disposes the form whatever the dialog result; the grid reloads
                // only after OK, so Cancel leaves it untouched.
                using(GoodsCodeFormDict form = new GoodsCodeFormDict())
                {
                    form.InitForm(gridController, editMode);
                    form.ShowDialog(gridController.PluginForm);
                    if (form.DialogResult == DialogResult.OK)
                    {
                        // обновление данных в таблице
                        gridController.RefreshData();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one from InitForm or RefreshData, is logged and
                // swallowed, so the caller never sees the exception.
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A CatalogId of -1 disables every mode before the grid position is even checked.
            if (gridController.PluginForm.CatalogId == -1)
                return false;

            switch (gridController.MetaGrid.GridPosition)
            {
                case ralraRex.MetaData.Core.Enums.EGridPosition.LeftPanel:
                    // In the left panel this action also depends on the goods grid at index 0: if
                    // editing its selected row is not allowed, this action is disabled too.
                    var GoodsGridController = gridController.PluginForm.Grid(0);
                    var goodsAction = new GoodsFormEditAction(EEditMode.Edit);
                    var goodsEnabled = goodsAction.IsEnabled(GoodsGridController, GoodsGridController.SelectedRow());

                    if (!goodsEnabled) return false;
                    // Jumps to the mode rules below, so a left-panel grid must pass both checks.
                    goto default;
                case ralraRex.MetaData.Core.Enums.EGridPosition.SlaveTab:
                default:
                    switch(this.editMode)
                    {
                        case EEditMode.View:
                            return true;
                        case EEditMode.Edit:
                        case EEditMode.Copy:
                            // Edit and copy need a current row, and are enabled only when
                            // Utils.GetDate returns DateTime.MinValue for DATE_DELETED, so a row
                            // with a deletion date cannot be edited or copied.
                            if (row == null)
                                return false;
                            return Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
                        case EEditMode.Add:
                            return true;
                        default:
                            // A mode other than View, Edit, Copy or Add throws instead of
                            // returning false.
                            throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", this.editMode.ToString()));
                    }
            }
        }
    }

    /// <summary>
    /// Parameterless subclasses that fix the mode to Add, Copy and Edit respectively.
    /// </summary>
    public class AddAction : EditFormAction
    {
        public AddAction()
            : base(EEditMode.Add)
        { }
    }

    public class CopyAction : EditFormAction
    {
        public CopyAction()
            : base(EEditMode.Copy)
        { }
    }

    public class EditAction : EditFormAction
    {
        public EditAction()
            : base(EEditMode.Edit)
        { }
    }

    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // Nothing happens without a row or unless the user answers Yes; because of
                // short-circuiting, no question is asked for a null row.
                if (row != null && Logger.Ask("Вы действительно хотите удалить текущий код поставщика?") == DialogResult.Yes)
                {
                    // The row's id goes to Delete with true as its second argument, then the grid
                    // reloads.
                    long id = gridController.RowId(row);
                    ((GOODS_CODE_BL)BLProvider.Instance.GetBL(typeof(GOODS_CODE_BL))).Delete(id, true);
                    gridController.RefreshData();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    /// <summary>
    /// Открыть форму для просмотра лога счета-фактуры по связкам поставщик - код - товар
    /// </summary>
    public class ShowInvoiceGoodsCodeLinkLog : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Goods, contractor and code from the row become parameters of grid 0 in the log view
            // before it is shown modally; the view is disposed afterwards.
            Int64 idGoods = Utils.GetLong(row, "ID_GOODS");
            Int64 idContractor = Utils.GetLong(row, "ID_CONTRACTOR");
            string code = Utils.GetString(row, "CODE");
            using (PluginFormView form = AppManager.GetPluginView("INVOICE_GOODS_CODE_LINK_LOG"))
            {
                form.Grid(0).SetParameterValue("@ID_GOODS", idGoods);
                form.Grid(0).SetParameterValue("@ID_CONTRACTOR", idContractor);
                form.Grid(0).SetParameterValue("@CODE", code);
                form.ShowDialog();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class GoodsCodeDeletedRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // IndexOf returns -1 when the table has no DATE_DELETED column, so such tables get no
            // styling; a DBNull value keeps the default colour.
            int ix = row.Table.Columns.IndexOf("DATE_DELETED");
            if (ix >= 0 && !(row[ix] is DBNull))
                rowStyle.ForeColor = System.Drawing.Color.Red;
        }
    }
}
