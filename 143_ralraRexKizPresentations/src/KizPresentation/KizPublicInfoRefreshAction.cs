/*
 * Requests public information for every marking code held by the grid's filter, then writes the
 * reply to file and refreshes the form. Execute collects the codes and starts GetSgtinInfo as a
 * work that resumes after each yielded step. The _error field, shared by all three methods,
 * carries a failure message to the final message box.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.InfoProcesses;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class KizPublicInfoRefreshAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            // With no filter on the grid the action does nothing, and no wait state is begun.
            var kizFilter = KizPublicInfoFilter.FindKizPublicInfoFilter(grid);
            if (kizFilter == null)
            {
                return;
            }

            var items = kizFilter.KizItems;
            var sgtins = new string[items.Length];
            for (int i = 0; i < sgtins.Length; i++)
            {
                sgtins[i] = items[i].GTIN_SGTIN_SSCC;
            }

            var request = new mark_public_sgtin_request()
            {
                filter = new mark_public_sgtin_filter()
                {
                    sgtins = sgtins
                }
            };

            // Cleared so that a message from an earlier run is not shown again.
            _error = null;
            kizFilter.Wait();
            GetSgtinInfo(request, kizFilter)
                .Work()
                .Catch(x => { _error = x.Message; })
                .Start();
        }

        IEnumerable<IWork> GetSgtinInfo(mark_public_sgtin_request request, KizPublicInfoFilter kizFilter)
        {
            var cmd = CmdWork<mark_public_sgtin_response, mark_public_sgtin_request>.Op<KizPublicInfoRemoteCommand>(request);
            yield return cmd;

            // Replaces _error with the command's error text; null gates the file write.
            _error = Kz.Cmd.ErrorMessage(cmd.Error);
            if (_error == null)
            {
                yield return kizFilter.KizItemsToFile(cmd.Result).
                    Work().Catch(x => _error = x.Message);
                kizFilter.RefreshForm();
            }

            // Both branches reach this, ending the wait begun in Execute before any error appears.
            kizFilter.Stop();
            ShowError();
        }

        void ShowError()
        {
            if (!string.IsNullOrWhiteSpace(_error))
            {
                MessageBox.Show(_error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        string _error;

    }

}
