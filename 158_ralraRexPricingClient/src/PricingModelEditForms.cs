/*
 * Three grid actions for pricing models that differ only in the mode they pass to the pricing
 * model edit form manager.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PricingModelAddForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PricingModelEditFormManager.Edit(gridController, EEditMode.Add);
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

    public class PricingModelEditForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PricingModelEditFormManager.Edit(gridController, EEditMode.Edit);
        }

        /// <summary>
        /// Editing works on an existing model, so it is enabled only when a row is given.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }

    public class PricingModelCopyForm : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PricingModelEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        /// <summary>
        /// Copying also starts from an existing model and has the same row requirement.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
