/*
 * Builds a topmost tool window that shows a notification's text in a bold label and, when it has
 * items, a list of them below it, on the notification's colour. The window sizes itself to the
 * number of items and closes on a click on the text, the list or the form.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Notifications
{
    /// <summary>
    /// Всплывающее уведомление кассиру: текст и перечень (например, товаров) на фоне цвета
    /// уведомления. Место, показ и закрытие определяет NotificationManager; щелчок закрывает окно.
    /// </summary>
    public class FrmNotification : Form
    {
        public FrmNotification(Notification notification)
        {
            Notification = notification;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Text = "Уведомление";
            // An empty notification colour falls back to the system tooltip colour.
            BackColor = notification.BackColor.IsEmpty ? SystemColors.Info : notification.BackColor;
            Width = 320;

            Label text = new Label
            {
                Text = notification.Text,
                Font = new Font("Arial", 9.75f, FontStyle.Bold),
                AutoSize = false,
                Dock = DockStyle.Top,
                Height = 40,
                Padding = new Padding(6)
            };
            Controls.Add(text);

            // Null Items is treated like an empty list, so no list box is added.
            string[] items = notification.Items != null ? notification.Items.ToArray() : new string[0];
            if (items.Length > 0)
            {
                ListBox list = new ListBox
                {
                    Dock = DockStyle.Fill,
                    BorderStyle = BorderStyle.None,
                    BackColor = BackColor,
                    IntegralHeight = false
                };
                list.Items.AddRange(items);
                list.Click += (sender, e) => Close();
                Controls.Add(list);
                // Bringing the list to the front makes it dock last, so it fills the space below
                // the top-docked label.
                list.BringToFront();
            }
            // Only up to 8 rows count toward the height: 3 items give 40+24+48+8 = 120, 20 items
            // give 192, and none give 64.
            Height = 40 + 24 + System.Math.Min(items.Length, 8) * 16 + (items.Length > 0 ? 8 : 0);
            text.Click += (sender, e) => Close();
            Click += (sender, e) => Close();
        }

        public Notification Notification { get; private set; }

        /// <summary>Показывается без перехода фокуса ввода (кассир продолжает работу).</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
