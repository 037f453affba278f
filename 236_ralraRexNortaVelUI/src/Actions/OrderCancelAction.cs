/*
 * Grid action that cancels a selected order. It is offered only for rows that have an order id and
 * no cancellation date. It asks the business layer whether the order can still be cancelled, then
 * asks for a user password in a modal prompt, and cancels the order only when that password is
 * accepted for the order. Failures are logged and rethrown to the grid.
 */
using ralraRex.MetaData.Core;
using System;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.NortaVel.UI.Actions
{
    public class OrderCancelAction : IPluginGridAction
    {
        /// <summary>
        /// Business-layer object built once per action instance from the data service connection
        /// string; the cancel call reuses its connection string.
        /// </summary>
        private NortavelBL bl = new NortavelBL(new MetaData.Server.DataService_BL().ConnectionString);

        public static string ShowDialog(string text, string caption)
        {
            Form prompt = new Form()
            {
                Width = 500,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen
            };
            Label textLabel = new Label() { Left = 50, Top = 18, Width = 400, Text = text };
            TextBox inputBox = new TextBox() { Left = 50, Top = 37, Width = 400 };
            Button confirmation = new Button() { Text = "Ok", Left = 350, Width = 100, Top = 75, DialogResult = DialogResult.OK };
            confirmation.Click += (sender, e) => { prompt.Close(); };
            prompt.Controls.Add(inputBox);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(textLabel);
            prompt.AcceptButton = confirmation;

            // Only an OK result returns the typed text. Closing the window any other way gives an
            // empty string, which Execute treats the same as an empty entry and does nothing.
            return prompt.ShowDialog() == DialogResult.OK ? inputBox.Text : "";
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                Guid orderGuid = Utils.GetGuid(row, gridController.MetaGrid.RowGuid);

                // This check runs before the prompt, so the user is not asked for a password on an
                // order that can't be cancelled.
                if (!bl.CanCancel(orderGuid))
                {
                    MessageBoxEx.ShowErr("Невозможно отменить заказ. Возможно он уже пришел в аптеку.");
                    return;
                }

                string password = ShowDialog("Введите пароль пользователя", "Отмена заказа");

                if (password != "")
                    if (bl.IsPasswordCorrect(password, orderGuid))
                    {
                        var actions = new NortavelActions(bl.ConnectionString);
                        actions.CancelOrder(orderGuid);
                    }
                    else
                    {
                        MessageBoxEx.ShowErr("Неверный пароль.");
                    }
            }
            catch (Exception ex)
            {
                Logger.Error("Произошла ошибка при  заказе в Здравсити:" + Environment.NewLine + ex.ToString());
                throw;
            }
        }



        public bool IsEnabled(IGridController gridController, DataRow row)
        {
           return row != null && row["ORDER_ID"] != DBNull.Value && row["CANCELLED_DATE"] == DBNull.Value;
        }
    }
}
