/*
 * Edits the social card mask setting in the property grid, reusing the SysOptionDiscountCardMask
 * settings type and the base class's default XML serialization.
 */
using System;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Маска номера социальной карты.
    /// </summary>
    public class UCSysOptionSocialCardMask : UCSysOptionSettingsGrid
    {
        public UCSysOptionSocialCardMask()
        {
            Name = "UCSysOptionSocialCardMask";
        }

        protected override Type SettingsType { get { return typeof(SysOptionDiscountCardMask); } }
    }
}
