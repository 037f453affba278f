/*
 * Opens a modal extreme adprice schema type form for the controller's current row in the given
 * mode, and reloads the grid only if the dialog closes with OK. Add, Copy and Edit actions all
 * share this path.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Client;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// 按购销存类型对象编辑窗口管理器
    /// </summary>
    public class ExtremeAdpriceSchemaTypeEditFormManager
    {
        /// <summary>
        /// 编辑
        /// </summary>
        public static void Edit(IGridController gridController, EEditMode editMode)
        {
            // The row id is read for every mode, including Add.
            long id = gridController.RowId();
            ExtremeAdpriceSchemaTypeForm form = new ExtremeAdpriceSchemaTypeForm();
            // Initialize must run before ShowDialog so the form already holds the id and mode when
            // it opens.
            form.Initialize(id, editMode);

            form.ShowInTaskbar = false;
            DialogResult result = form.ShowDialog();
            // Any other result, such as Cancel, leaves the grid as it was without reloading.
            if (result == DialogResult.OK)
            {
                gridController.RefreshData();
            }
           
        }
    }
}
