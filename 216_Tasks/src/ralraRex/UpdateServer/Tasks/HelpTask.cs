/*
 * Sends one mail for each help record that HelpBl.LoadError returns, in list order, using a new
 * HelpBl instance on every run.
 */
using System;

using ralraRex.Help.BusinessObjects;
using ralraRex.Help.Server;
using System.Collections.Generic;

namespace ralraRex.UpdateServer.Tasks
{
    public class HelpTask : ITask, IDisposable
    {
        private readonly HelpTaskSettings _settings;
        public HelpTask(HelpTaskSettings settings)
        {
            _settings = settings;
        }

        #region ITask Members

        public event Action<TaskProgressEventArgs> Progress;

        public void Dispose()
        {
        }

        public void Execute()
        {
            HelpBl helpBl = new HelpBl();
            List<ralraRex.Help.BusinessObjects.Help> errors = helpBl.LoadError();
            foreach (ralraRex.Help.BusinessObjects.Help help in errors)
            {
                // With no try/catch here, an exception from SendMail ends the run and later
                // records go unsent; an empty list sends nothing.
                helpBl.SendMail(help);
            }
        }

        #endregion
    }
}
