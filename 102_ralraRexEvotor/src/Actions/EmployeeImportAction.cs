/*
 * Import action for Evotor employees: CreateTask returns the importer's employee import task. If
 * building the importer throws, it returns an error message box task for Execute to wait on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class EmployeeImportAction : BaseImportAction
    {
        #region Overrides tools

        public override Task CreateTask(CancellationToken token)
        {
            try
            {
                return CreateEvotorImporter().EmployeeImportAsync(token);
            }
            catch (Exception err)
            {
                return ShowErrorMessageBox(err.Message, "Ошибка!");
            }
        }

        #endregion
    }
}
