/*
 * Grid action that opens an empty act-return form in Add mode, with an action-log context built
 * from the plugin mnemocode and the current user; a cancelled open is ignored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActReturn.Client
{
    public class Add : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var xmlLoggerContext = ActionLogger.GetXmlContext(
                gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID);

            try
            {
                new ActionManager().Edit(gridController, EEditMode.Add, xmlLoggerContext, row);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Enabled only when the plugin form has a catalog, that is, CatalogId is not -1; a
        /// selected row is not required.
        /// </summary>
        protected override Boolean InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.PluginForm.CatalogId != -1;
        }
    }
}
