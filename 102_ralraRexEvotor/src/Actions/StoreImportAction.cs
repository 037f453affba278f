/*
 * Import action for Evotor stores: CreateTask builds an importer and returns its store import
 * task. If building the importer throws, it returns an error message box task, and Execute waits
 * on that.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Evotor.Exchange;
using ralraRex.Evotor.Exchange.Managers;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class StoreImportAction : BaseImportAction
    {
        #region Overrides tools

        public override Task CreateTask(CancellationToken token)
        {
            try
            {
                return CreateEvotorImporter().StoreImportAsync(token);
            }
            catch (Exception err)
            {
                return ShowErrorMessageBox(err.Message, "Ошибка!");
            }
        }

        #endregion
    }
}
