/*
 * Event raised when the server is reachable; it holds no data beyond a fixed Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Сервер доступен.
    /// </summary>
    public class ServerOnlineEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Сервер доступен"; }
        }
    }
}
