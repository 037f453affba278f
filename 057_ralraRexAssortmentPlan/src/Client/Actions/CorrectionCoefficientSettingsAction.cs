/*
 * Grid action that shows the correction coefficient settings form modally and disposes it on
 * close; it does not reload the grid afterwards and is always enabled.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.Server;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Настроить коэффициенты корректировки
    /// </summary>
    public class CorrectionCoefficientSettingsAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (CorrectionCoefficientForm frm = new CorrectionCoefficientForm())
            {
                frm.ShowDialog();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
