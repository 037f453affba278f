/*
 * Import action for Evotor devices: CreateTask builds an importer and returns its device import
 * task. If building the importer throws, an error message box task is returned instead, and
 * Execute then waits on that.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.Evotor.Actions
{
    public class DeviceImportAction : BaseImportAction
    {
        #region Overrides tools

        public override Task CreateTask(CancellationToken token)
        {
            try
            {
                return CreateEvotorImporter().DeviceImportAsync(token);
            }
            catch (Exception err)
            {
                return ShowErrorMessageBox(err.Message, "Ошибка!");
            }
        }

        #endregion
    }
}
