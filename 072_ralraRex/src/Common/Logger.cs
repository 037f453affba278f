/*
 * Gives the application one static entry point for logging and for user dialogs. The logging
 * methods forward to the core logger in ralraRex.MetaData.Core, and every warning is written at
 * Info level. The dialog methods show Windows Forms message boxes, and some of them log the
 * exception first. The Ask overloads fill in YesNo buttons and a null owner, then all reach one
 * method that turns the dialog result into a ConfirmLevel.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Common
{
	public class Logger
	{
	    public static void Debug(string message)
	    {
	        ralraRex.MetaData.Core.Logger.Info(message);
	    }

        public static void Error(Exception ex)
        {
            ralraRex.MetaData.Core.Logger.ErrorException(ex);
        }

        public static void Warning(string message)
        {
            // The stack trace is captured here so the log shows where the warning came from, since
            // there is no exception to carry it.
            StackTrace st = new StackTrace();
            ralraRex.MetaData.Core.Logger.Info(message);
            ralraRex.MetaData.Core.Logger.Info(st.ToString());
        }

        public static void Warning(string message, Exception ex)
        {
            ralraRex.MetaData.Core.Logger.Info(message);
            ralraRex.MetaData.Core.Logger.Info(ex);
        }

        public static void Warning(Exception ex)
        {
            ralraRex.MetaData.Core.Logger.Info(ex);
        }

        public static void Info(string message)
        {
            ralraRex.MetaData.Core.Logger.Info(message);
        }

        public static void ErrorException(Exception ex)
        {
            ralraRex.MetaData.Core.Logger.ErrorException(ex);
        }

        public static void Error(string message, Exception ex)
        {
            ralraRex.MetaData.Core.Logger.Error(message);
            ralraRex.MetaData.Core.Logger.ErrorException(ex);
        }

        public static void Inform(string message)
        {
            ShowDialog("Информация", message);
        }

        public static ConfirmLevel Ask(string message)
        {
            return Ask(message, ConfirmButtons.YesNo);
        }

        public static ConfirmLevel Ask(string message, IWin32Window owner)
        {
            return Ask(message, ConfirmButtons.YesNo, owner);
        }

        public static ConfirmLevel Ask(string message, ConfirmButtons buttons)
        {
            return Ask(message, buttons, null);
        }

        public static ConfirmLevel Ask(string message, ConfirmButtons buttons, IWin32Window owner)
        {
            // The cast goes by numeric value, so each ConfirmButtons member must equal the
            // MessageBoxButtons value it stands for.
            DialogResult res = MessageBox.Show(owner, message, "Запрос", (MessageBoxButtons)buttons, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
                return ConfirmLevel.Yes;
            if (res == DialogResult.Cancel)
                return ConfirmLevel.Cancel;

            // Every other result, including No and OK, is reported as No.
            return ConfirmLevel.No;
        }

        public static void ShowDialog(string caption, string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void ShowDialog(Exception ex, string message)
        {
            ralraRex.MetaData.Core.Logger.Info(ex);
            MessageBox.Show(message + Environment.NewLine + ex.Message, "Ошибка",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowDialog(Exception ex, Hashtable messages)
        {
            // Any failure while logging or showing the dialog is caught, so this overload does not
            // throw to its caller.
            try
            {
                ralraRex.MetaData.Core.Logger.Info(ex);

                string messageText = ex.Message;
                // When the message has "::" after its first character, only the text after the
                // first marker is shown; for example, "Proc::Row is locked" shows "Row is locked".
                // A marker at index 0 does not count.
                int index = messageText.IndexOf("::");
                if (index > 0)
                {
                    messageText = messageText.Substring(index + 2);
                }
                else
                {
                    if (messages != null)
                    {
                        string exMessage = ex.Message.ToLower();
                        // The first key found in the message picks the text, matching without
                        // regard to case and in the table's enumeration order. A null value, or no
                        // matching key, leaves the exception's own message.
                        foreach (string key in messages.Keys)
                        {
                            if (exMessage.IndexOf(key.ToLower()) >= 0)
                            {
                                object value = messages[key];
                                messageText = (value != null) ? value.ToString() : ex.Message;
                                break;
                            }
                        }
                    }
                }
                MessageBox.Show(messageText, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                
            }
        }

        public static void ShowDialog(Exception ex)
        {
            // The cast is needed because a bare null would fit the string, Hashtable and
            // IWin32Window overloads alike.
            ShowDialog(ex, (IWin32Window)null);
        }

        public static void ShowDialog(Exception ex, IWin32Window owner)
        {
            SqlException se = ex as SqlException;
            // SQL Server uses error number 50000 for RAISERROR messages without a message id, so
            // these are shown as plain warnings and are not logged. Any other exception is logged
            // and shown as an error, and on that path the owner is not used.
            if (se != null && se.Number == 50000)
            {
                MessageBox.Show(owner, se.Message, "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ShowDialog(ex, "");
            }
        }


	}
}
