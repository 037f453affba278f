/*
 * Shows any exception to the user in a modal Windows Forms error box. The box shows only the
 * Message text, not the stack trace or any inner exceptions.
 */
using System;
using System.Windows.Forms;

namespace ReplicationLib.ClassExtension
{
    /// <summary>
    /// Методы расширения
    /// https://stackoverflow.com/questions/13043734/create-extension-method-for-exception-handling
    /// </summary>
    public static class ClassExtensionOfException
    {
        /// <summary>
        /// Покажет MessageBoxException
        /// </summary>
        /// <param name="ex"></param>
        public static void ShowMessage(this Exception ex)
        {
            MessageBox.Show(ex.Message,
                "Ошибка",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
