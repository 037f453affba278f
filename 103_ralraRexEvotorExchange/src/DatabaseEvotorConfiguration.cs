/*
 * Settings source that keeps the base defaults and takes only the access token from the
 * environment's key-value store. The token is stored without any check, unlike the config-file
 * loader.
 */
using ralraRex.Evotor.Exchange.Interfaces;
using System;

namespace ralraRex.Evotor.Exchange
{
    public class DatabaseEvotorConfiguration : EmptyEvotorConfiguration
    {
        private readonly IEvotorEnvironment evotorEnvironment;

        /// <summary>
        /// A null environment is rejected here, so Load can call it without a check.
        /// </summary>
        public DatabaseEvotorConfiguration(IEvotorEnvironment evotorEnvironment)
        {
            if (evotorEnvironment == null)
            {
                throw new ArgumentNullException(nameof(evotorEnvironment)); 
            }
            this.evotorEnvironment = evotorEnvironment;
        }

        public override void Load()
        {
            base.Load();
            AccessToken = evotorEnvironment.GetValue("AccessToken");
        }
    }
}
