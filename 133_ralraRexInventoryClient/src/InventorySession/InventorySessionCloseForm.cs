/*
 * Shows which inventory session is about to be closed and closes it on confirmation. The caller
 * calls Initialize with the session id before showing the form. Initialize loads the session
 * through the business layer, renders it with Describe and enables the close button only when the
 * session exists. The close button then passes that stored id back to the same business layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Закрытие инвентаризационной сессии: показывает сессию (момент открытия, вид) и по
    /// «Закрыть» закрывает её.
    /// </summary>
    public class InventorySessionCloseForm : Form
    {
        private readonly INVENTORY_SESSION_BL _bl = new INVENTORY_SESSION_BL();
        private readonly Label lInfo = new Label();
        private readonly Button bClose = new Button();
        private readonly Button bCancel = new Button();
        private Guid _idInventorySessionGlobal;

        public InventorySessionCloseForm()
        {
            Text = "Закрытие инвентаризационной сессии";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 120);
            lInfo.Location = new Point(12, 12);
            lInfo.Size = new Size(376, 60);
            bClose.Text = "Закрыть";
            bClose.Location = new Point(220, 85);
            // DialogResult is set only after the Close call returns, so if that call throws the
            // dialog stays open and the caller never gets OK.
            bClose.Click += delegate
            {
                _bl.Close(_idInventorySessionGlobal);
                DialogResult = DialogResult.OK;
            };
            bCancel.Text = "Отмена";
            bCancel.Location = new Point(310, 85);
            bCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lInfo, bClose, bCancel });
            CancelButton = bCancel;
        }

        public void Initialize(Guid idInventorySessionGlobal)
        {
            _idInventorySessionGlobal = idInventorySessionGlobal;
            Tuple<DateTime, string> session = _bl.LoadSession(idInventorySessionGlobal);
            lInfo.Text = Describe(session);
            // A missing session leaves only Cancel usable.
            bClose.Enabled = session != null;
        }

        public static string Describe(Tuple<DateTime, string> session)
        {
            if (session == null)
                return "Сессия не найдена";
            // An Item2 of " part " is trimmed and matches "PART" ignoring case, so it gives the
            // partial wording. A null or any other kind gives the full wording. Item1 prints as
            // day.month.year hours:minutes.
            return string.Format("Закрыть {0} инвентаризационную сессию, открытую {1:dd.MM.yyyy HH:mm}?",
                string.Equals((session.Item2 ?? "").Trim(), "PART", StringComparison.OrdinalIgnoreCase) ? "частичную" : "полную",
                session.Item1);
        }
    }
}
