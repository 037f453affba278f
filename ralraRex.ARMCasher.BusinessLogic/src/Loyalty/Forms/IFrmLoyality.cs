using System;
using System.Collections.Generic;
using ralraRex.ARMCommon;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty.Forms
{
    /// <summary>
    /// Окно выбора программы лояльности: список программ (программа — её название) и событие
    /// выбора.
    /// </summary>
    public interface IFrmLoyality : IBaseView
    {
        event Action<LoyaltySettings> LoyaltyTypeSelected;

        void Bind(IDictionary<LoyaltySettings, string> loyaltySettings);
    }
}
