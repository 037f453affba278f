/*
 * Shortcuts for standard message boxes, each with its own fixed caption and icon; only ShowErr
 * also writes to the log.
 */
using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Стандартные окна сообщений программы.
    /// </summary>
    public static class MessageBoxEx
    {
        private const string CAPTION = "ralraRex";

        public static DialogResult Show(string message)
        {
            return MessageBox.Show(message, CAPTION, MessageBoxButtons.OK);
        }

        public static DialogResult ShowInfo(string message)
        {
            return MessageBox.Show(message, "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Предупреждение.
        /// </summary>
        public static DialogResult ShowExc(string message)
        {
            return MessageBox.Show(message, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowErr(string message)
        {
            // No format arguments are passed, so Logger.Error logs the message as is, braces
            // included.
            Logger.Error(message);
            return MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Вопрос «Да/Нет»; true, если пользователь ответил «Да».
        /// </summary>
        public static bool ShowSolve(string message)
        {
            // Only a Yes answer gives true.
            return MessageBox.Show(message, "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
