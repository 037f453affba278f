/*
 * Shows a fixed-size wait window in the centre of the screen, with a label and a marquee bar that
 * runs without end. It reports no progress values and has no buttons, so whoever shows it must
 * also close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.DistributionMatrix
{
    /// <summary>
    /// Окно ожидания на время сканирования артикулов роботом.
    /// </summary>
    public class DistributionMatrixRobotProgress : Form
    {
        public DistributionMatrixRobotProgress()
        {
            Text = "Выгрузка в робот";
            ClientSize = new Size(320, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // With no control box, the user cannot close the window from its title bar.
            ControlBox = false;
            Controls.Add(new Label { Text = "Идёт сканирование артикулов роботом...", AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 36), Size = new Size(296, 20) });
        }
    }
}
