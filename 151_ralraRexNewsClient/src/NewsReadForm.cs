/*
 * Shows the current user's unread news one at a time in a modal dialog. ShowUnreadNews fetches the
 * list from NEWS_BL and opens the dialog only if the list is not empty. The list and the current
 * index are shared by ShowCurrent and the "Прочитано" handler. That handler marks the displayed
 * item read on the server, then moves on to the next item or closes the dialog. Closing early
 * leaves the remaining items unread, so the server returns them again next time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.News.Server;

namespace ralraRex.News.Client
{
    /// <summary>
    /// Непрочитанные новости пользователя при старте программы: по одной, с отметкой о прочтении.
    /// Непрочитанные (окно закрыто раньше) покажутся при следующем старте.
    /// </summary>
    public class NewsReadForm : Form
    {
        private readonly NEWS_BL bl = new NEWS_BL();
        private readonly Label lblHeader = new Label();
        private readonly Label lblDate = new Label();
        private readonly NewsViewer viewer = new NewsViewer();
        private readonly Button btnRead = new Button();
        private readonly Button btnClose = new Button();
        /// <summary>
        /// Filled by ShowUnreadNews. The current index points into this list and is valid only
        /// while the dialog is open with at least one item.
        /// </summary>
        private List<NEWS> news = new List<NEWS>();
        private int current;

        public NewsReadForm()
        {
            Text = "Новости";
            StartPosition = FormStartPosition.CenterScreen;
            // Button positions are computed from this width of 800. The read button starts at x
            // 600 and the close button at x 705, and both are anchored right so they stay at the
            // edge when the window is resized.
            ClientSize = new Size(800, 560);

            var top = new Panel { Dock = DockStyle.Top, Height = 48 };
            lblHeader.Font = new Font(Font, FontStyle.Bold);
            lblHeader.SetBounds(8, 6, 780, 18);
            lblDate.SetBounds(8, 26, 780, 18);
            top.Controls.Add(lblHeader);
            top.Controls.Add(lblDate);

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            btnRead.Text = "Прочитано";
            btnRead.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRead.SetBounds(ClientSize.Width - 200, 5, 100, 23);
            btnRead.Click += btnRead_Click;
            btnClose.Text = "Закрыть";
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.SetBounds(ClientSize.Width - 95, 5, 85, 23);
            // Closing through this button, or through Esc via CancelButton, ends the modal dialog
            // without marking anything read.
            btnClose.DialogResult = DialogResult.Cancel;
            bottom.Controls.Add(btnRead);
            bottom.Controls.Add(btnClose);

            viewer.Dock = DockStyle.Fill;
            // The Fill control is added first so that it is docked last and takes only the space
            // left between the top and bottom panels.
            Controls.Add(viewer);
            Controls.Add(top);
            Controls.Add(bottom);
            CancelButton = btnClose;
        }

        /// <summary>Показывает непрочитанные новости вошедшего пользователя, если они есть.</summary>
        public void ShowUnreadNews()
        {
            news = bl.ListUnread(SecurityContextEx.USER_GUID);
            // With no unread news the dialog is never shown.
            if (news.Count == 0)
                return;
            current = 0;
            // The first item is filled in before ShowDialog, which blocks until the window closes.
            ShowCurrent();
            ShowDialog();
        }

        private void ShowCurrent()
        {
            NEWS item = news[current];
            lblHeader.Text = item.HEADER;
            // For current index 2 in a list of five, the counter reads "(новость 3 из 5)".
            lblDate.Text = string.Format("{0:dd.MM.yyyy} (новость {1} из {2})", item.DATE, current + 1, news.Count);
            viewer.Content = item.CONTENT;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // The item is marked read before the index moves on. If MarkRead throws, the same item
            // stays on screen.
            bl.MarkRead(news[current].ID_NEWS_GLOBAL, SecurityContextEx.USER_GUID);
            current++;
            // After the last item is marked read, the dialog closes by itself.
            if (current < news.Count)
                ShowCurrent();
            else
                Close();
        }
    }
}
