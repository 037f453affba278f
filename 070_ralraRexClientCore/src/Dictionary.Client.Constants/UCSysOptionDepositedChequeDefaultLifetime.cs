using System;
using ralraRex.Client.Core.Constants;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Срок хранения отложенного чека по умолчанию (в днях).
    /// </summary>
    public class UCSysOptionDepositedChequeDefaultLifetime : UCSysOptionSettingsGrid
    {
        public UCSysOptionDepositedChequeDefaultLifetime()
        {
            Name = "UCSysOptionDepositedChequeDefaultLifetime";
        }

        protected override Type SettingsType { get { return typeof(DepositedChequeDefaultLifetimeSettings); } }
    }
}
