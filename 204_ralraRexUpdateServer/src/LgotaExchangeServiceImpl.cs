/*
 * Remotely callable service that loads its LgotaRecipeServiceSettings through the
 * "lgota_recipe_settings_load" stored procedure and forwards notifications; its remoting lease
 * never expires.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer
{
    internal class LgotaExchangeServiceImpl : MarshalByRefObject, ILgotaExchangeService
    {
        private readonly NotificationService _notificationService;

        public LgotaExchangeServiceImpl(NotificationService notificationService)
        {
            _notificationService = notificationService;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public LgotaRecipeServiceSettings GetSettings()
        {
            return CustomDataService.ExecStoredProc("lgota_recipe_settings_load")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<LgotaRecipeServiceSettings>>().Single;
        }

        public void Notify(string message, params object[] args)
        {
            // The message and its arguments are wrapped as a Progress event under the fixed source
            // name and handed to the shared NotificationService through AsyncNotify.
            _notificationService.AsyncNotify(new ServiceNotifyEventArgs("Льгота", ServiceNotifyEvent.Progress, message, args));
        }
    }
}
