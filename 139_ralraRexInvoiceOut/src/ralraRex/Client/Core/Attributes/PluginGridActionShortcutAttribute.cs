/*
 * Attaches one keyboard shortcut to a plugin grid action class, converting the given Key to a Keys
 * value.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Attributes
{
    /// <summary>
    /// Сочетание клавиш действия таблицы плагина.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PluginGridActionShortcutAttribute : Attribute
    {
        public PluginGridActionShortcutAttribute(Key key)
        {
            // A plain numeric cast: the Key value's number becomes the Keys value unchanged.
            Shortcut = (Keys)key;
        }

        public Keys Shortcut { get; private set; }
    }
}
