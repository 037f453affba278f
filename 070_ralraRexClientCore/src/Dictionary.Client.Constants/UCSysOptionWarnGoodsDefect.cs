using System;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Предупреждение о забракованном товаре: включено и действие (информировать или блокировать).
    /// </summary>
    public class UCSysOptionWarnGoodsDefect : UCSysOptionSettingsGrid
    {
        public UCSysOptionWarnGoodsDefect()
        {
            Name = "UCSysOptionWarnGoodsDefect";
        }

        protected override Type SettingsType { get { return typeof(SysOptionGoodsWarnDefect); } }
    }
}
