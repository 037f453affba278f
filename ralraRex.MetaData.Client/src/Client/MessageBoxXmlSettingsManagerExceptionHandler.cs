/*
 * Reports a failure to read or save settings. The exception is logged and shown to the user in a
 * warning message box with the buttons chosen at construction, and the button the user pressed is
 * returned to the caller.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Ошибка настроек - сообщение пользователю с кнопками buttons.
    /// </summary>
    public class MessageBoxXmlSettingsManagerExceptionHandler : IXmlSettingsManagerExceptionHandler
    {
        private readonly MessageBoxButtons buttons;

        public MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons buttons)
        {
            this.buttons = buttons;
        }

        public DialogResult Handle(Exception exception, bool saving)
        {
            Logger.ErrorException(exception);
            // saving selects the "not saved" or "not read" wording, and the exception message
            // follows on a new line.
            string text = string.Format(saving ? "Настройки не сохранены:{0}{1}" : "Настройки не прочитаны:{0}{1}", Environment.NewLine, exception.Message);
            return MessageBox.Show(text, "Настройки", buttons, MessageBoxIcon.Warning);
        }
    }
}
