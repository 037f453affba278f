/*
 * Runs an endless background loop that checks once a minute whether the manager allows the cash
 * session to close. When it does, the job closes the session through the business layer, then
 * clears the session id and date both on the shared settings and in saved settings.
 */
using ralraRex.AtolOnline.DAL;
using System;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    public class JobCloseSession : Job
    {
        public async override Task Run()
        {
            await Task.Factory.StartNew(CloseSession);
        }

        private void CloseSession()
        {
            INTERNET_ORDER_ONLINE_BL bl = new INTERNET_ORDER_ONLINE_BL();

            // The loop never exits, so the task returned by Run never completes.
            while (true)
            {
                if (this.Manager.CanCloseSession())
                {
                    // Settings are cleared only when the close succeeds; a failed close leaves
                    // them set, so the next minute's pass tries again.
                    if (bl.CloseSession(this.Manager.Settings.IdCashSessionGlobal, this.Manager.Settings.SessionDate.Value, this.Manager.Settings.IdUser))
                    {
                        this.Manager.Settings.IdCashSessionGlobal = Guid.Empty;
                        this.Manager.Settings.SessionDate = null;

                        ralraRex.AtolOnline.BusinessLogic.Settings.Save(ralraRex.AtolOnline.BusinessLogic.ESetting.SessionDate, null);
                        ralraRex.AtolOnline.BusinessLogic.Settings.Save(ralraRex.AtolOnline.BusinessLogic.ESetting.IdCashSessionGlobal, null);
                    }
                }

                System.Threading.Thread.Sleep(60000);
            }
        }
    }
}
