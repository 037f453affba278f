/*
 * A settings grid for DiscountSyncType. The base grid does all the editing; this class only names
 * the control and the type.
 */
using System;
using ralraRex.Client.Core;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Типы дисконтных карт, которые синхронизируются.
    /// </summary>
    public class UCDiscountSyncType : UCSysOptionSettingsGrid
    {
        public UCDiscountSyncType()
        {
            Name = "UCDiscountSyncType";
        }

        protected override Type SettingsType { get { return typeof(DiscountSyncType); } }
    }
}
