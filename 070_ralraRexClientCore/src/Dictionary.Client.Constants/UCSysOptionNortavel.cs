/*
 * Edits an exchange-settings option in the property grid of UCSysOptionSettingsGrid, with its own
 * settings class as the type and that class's FromXml and ToXml in place of the default serializer
 * calls.
 */
using System;
using ralraRex.MetaData.Cache;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройка обмена с Нортавел: адрес API, контрагент, склады документов, резерв.
    /// </summary>
    public class UCSysOptionNortavel : UCSysOptionSettingsGrid
    {
        public UCSysOptionNortavel()
        {
            Name = "UCSysOptionNortavel";
        }

        protected override Type SettingsType { get { return typeof(SysOptionNortavel); } }

        protected override object FromValue(string value)
        {
            // Any exception thrown here is swallowed by the base class, which then shows a new
            // default settings object.
            return SysOptionNortavel.FromXml(value);
        }

        protected override string ToValue(object settings)
        {
            return ((SysOptionNortavel)settings).ToXml();
        }
    }
}
