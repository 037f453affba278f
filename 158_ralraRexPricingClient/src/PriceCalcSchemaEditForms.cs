/*
 * Three grid actions for price calculation schemas, each passing its own mode (add, edit or copy)
 * to the shared edit form manager, which opens the form and refreshes the grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PriceCalcSchemaAddForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IPluginForm pluginForm)
        {
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            PriceCalcSchemaEditFormManager.Edit(gridController, EEditMode.Add);
        }

        /// <summary>
        /// Adding needs no selected row, so this action is always enabled.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }

    public class PriceCalcSchemaEditForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PriceCalcSchemaEditFormManager.Edit(gridController, EEditMode.Edit);
        }

        /// <summary>
        /// Editing works on an existing schema, so it is enabled only when a row is given.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }

    public class PriceCalcSchemaCopyForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PriceCalcSchemaEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        /// <summary>
        /// Copying has the same rule as editing and needs a selected row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
