using System.Windows.Forms;
using ralraRex.ARMCasherNew.Controls;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Основа окон кассы: внизу окна — панель подсказок по быстрым клавишам (stpMain), которую
    /// окна заполняют своими клавишами; F1 показывает и скрывает панель.
    /// </summary>
    public class FrmHelpForm : Form
    {
        protected ARMShotcutTooltipPanel stpMain;

        public FrmHelpForm()
        {
            stpMain = new ARMShotcutTooltipPanel();
            SuspendLayout();
            stpMain.Dock = DockStyle.Bottom;
            stpMain.Name = "stpMain";
            stpMain.TabStop = false;
            Controls.Add(stpMain);
            KeyPreview = true;
            ResumeLayout(false);
        }

        /// <summary>
        /// Добавляет в панель подсказку к клавише keyData (с модификаторами, например Shift+F2).
        /// </summary>
        protected void AddKeyInfo(Keys keyData, string tooltip)
        {
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(keyData & Keys.Modifiers, keyData & Keys.KeyCode, tooltip));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1 && stpMain != null && stpMain.Items.Count > 0)
            {
                stpMain.Visible = !stpMain.Visible;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
