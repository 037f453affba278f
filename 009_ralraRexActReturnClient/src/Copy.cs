/*
 * Grid action that opens the act-return form in Copy mode for the selected row, with an action-log
 * context for the current user; a cancelled open is ignored.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActReturn.Client
{
    public class Copy : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var xmlLoggerContext = ActionLogger.GetXmlContext(
                gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID);

            try
            {
                new ActionManager().Edit(gridController, EEditMode.Copy, xmlLoggerContext, row);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Needs both a catalog (CatalogId not -1) and a selected row to copy from.
            return gridController.PluginForm.CatalogId != -1 && row != null;
        }
    }
}
