/*
 * Opens the CHEQUE plugin view. It asks the business layer for printed and saved cheque counts and
 * throws if the view cannot be obtained. When printed cheques exist and the user answers Yes, it
 * first runs the automatic lot change form modally in PRINTED mode. Only after that dialog closes
 * is the view registered and shown, centred on its parent.
 */
using ralraRex.Cheque.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Windows.Forms;

namespace ralraRex.Cheque.Client
{
    public class ChequePluginModule : IPluginModule
    {
        public void Execute()
        {
            CHEQUE2_BL bl = new CHEQUE2_BL();
            int printedChequeCount = bl.GetPrintedChequeCount(Guid.Empty);
            int savedChequeCount = bl.GetSaveChequeCount(Guid.Empty);
            PluginFormView form = AppManager.GetPluginView("CHEQUE");
            if (form == null)
            {
                throw new Exception("Ошибка открытия плагина CHEQUE");
            }
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            if (printedChequeCount > 0 &&
                MessageBox.Show(string.Format(
                    "Найдено {0} напечатанных, но неотработанных кассовых чеков.\r\nЖелаете изменить недостающие позиции и отработать?",
                    printedChequeCount), "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) ==
                DialogResult.Yes)
            {
                using (var view = new FrmAutoChangeLot())
                {
                    view.State = "PRINTED";
                    view.ShowDialog();
                }
            }

            AppManager.RegisterForm(form, "");
            form.Show();
        }
    }
}
