/*
 * Marks a plugin component class with what is needed to register it: the constructor parses the
 * component key from a string into a Guid and keeps the assembly, module, mnemocode and
 * description strings as given, all exposed as read-only properties.
 */
using System;

namespace ralraRex.Client.Core.Attributes
{
    /// <summary>
    /// Описание компонента плагина для его регистрации: ключ компонента, сборка, модуль, мнемокод
    /// плагина и описание.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PluginComponentAttribute : Attribute
    {
        public PluginComponentAttribute(string id, string assemblyName, string module, string pluginMnemocode, string description)
        {
            // new Guid throws when id is null or not in a GUID format, so a bad key fails when the
            // attribute is constructed.
            Id = new Guid(id);
            AssemblyName = assemblyName;
            Module = module;
            PluginMnemocode = pluginMnemocode;
            Description = description;
        }

        public Guid Id { get; private set; }

        public string AssemblyName { get; private set; }

        public string Module { get; private set; }

        public string PluginMnemocode { get; private set; }

        public string Description { get; private set; }
    }
}
