/*
 * Module that, when run, only shows an informational message box telling the user to carry out
 * this action in another application; it changes no data.
 */
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Request.Client
{
    public class NotificationF3Rap : IPluginModule
    {
        public void Execute()
        {
            MessageBox.Show("Пожалуйста, используйте F3RAP для совершения данного действия",
                            "Внимание",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }
    }
}
