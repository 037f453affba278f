/*
 * Grid toolbar actions for price calculation scheme types: delete, add, modify and copy. Add,
 * modify and copy all call PriceCalcSchemaTypeEditFormManager.Edit and differ only in the edit
 * mode passed. Delete goes to PricingDeleteItemActionWrapper with the table name. The edit manager
 * takes the current row id from the grid controller, opens a modal form and refreshes the grid
 * when the dialog returns OK.
 */
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
    //删除功能的插件实现
    public class PriceCalcSchemaTypeDeleteItem : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            // The row argument is not passed on; delete gets only the grid controller and the
            // table name.
            PricingDeleteItemActionWrapper.Delete(gridController,"PRICING_PRICE_CALC_SCHEMA_TYPE");
        }


        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Delete needs a target, so it is enabled only when a row is supplied.
            return row != null;
        }
    }

    //增加的插件实现
    public class PriceCalcSchemaTypeAddForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            PriceCalcSchemaTypeEditFormManager.Edit(gridController, ralraRex.MetaData.Core.EEditMode.eAdd);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Adding needs no existing row, so it is always enabled.
            return true;
        }
    }

    //修改的插件实现
    public class PriceCalcSchemaTypeEditForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            PriceCalcSchemaTypeEditFormManager.Edit(gridController, ralraRex.MetaData.Core.EEditMode.eModify);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null;
        }
    }

    //复制的插件实现
    public class PriceCalcSchemaTypeCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            PriceCalcSchemaTypeEditFormManager.Edit(gridController, ralraRex.MetaData.Core.EEditMode.eCopy);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null;
        }
    }

    //价格计算方案类型的增加、更改与复制的处理类
    public class PriceCalcSchemaTypeEditFormManager
    {
        //以某种方式打开修改界面
        public static void Edit(IGridController gridController, ralraRex.MetaData.Core.EEditMode editMode)
        {
            // The id comes from the grid controller, not from a row argument, and is read even for
            // eAdd.
            long id = gridController.RowId();

            PriceCalcSchemaTypeForm form = new PriceCalcSchemaTypeForm();
            // Initialize runs before ShowDialog so the form has its record id and mode when it
            // opens.
            form.Initialize(id, editMode);

            form.ShowInTaskbar = false;
            System.Windows.Forms.DialogResult ret = form.ShowDialog();
            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                // The grid reloads only on OK, so a cancelled dialog leaves the grid data as it
                // was.
                gridController.RefreshData();
            }
        }
    }

    internal class PriceCalcSchemaTypeActions
    {
    }
}
