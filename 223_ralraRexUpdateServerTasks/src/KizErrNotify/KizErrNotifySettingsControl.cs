/*
 * Lets the user pick which error notification the task uses, from those loaded through
 * KIZ_ERR_NOTIFY_BL without deleted ones. The list is rebuilt on each LoadSettings, and the saved
 * notification is selected by its global id. SaveSettings stores the selected object, and a change
 * of selection raises ControlDataChanged.
 */
using System;
using System.Windows.Forms;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using ralraRex.Kiz.ErrorNotify.Server;

namespace ralraRex.UpdateServer.Tasks.KizErrNotify
{
    /// <summary>
    /// Редактор настроек задания оповещения об ошибках в ИС МДЛП: выбор оповещения из
    /// действующих (не удалённых).
    /// </summary>
    public class KizErrNotifySettingsControl : UserControl, ITaskSettingsEditor
    {
        private KizErrNotifyTaskSettings _settings;
        private readonly Label lblNotify;
        private readonly ComboBox cbNotify;

        public KizErrNotifySettingsControl()
        {
            lblNotify = new Label { Text = "Оповещение:", Left = 3, Top = 6, AutoSize = true };
            // DropDownList prevents typed values, and DisplayMember "NAME" shows that property of
            // each item.
            cbNotify = new ComboBox { Left = 90, Top = 3, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NAME" };
            cbNotify.SelectedIndexChanged += (s, e) => OnControlDataChanged();
            Controls.Add(lblNotify);
            Controls.Add(cbNotify);
            Height = 30;
        }

        public void LoadSettings(ITaskSettings settings)
        {
            _settings = (KizErrNotifyTaskSettings)settings;
            cbNotify.Items.Clear();
            foreach (var notify in new KIZ_ERR_NOTIFY_BL().Load(loadDeleted: false))
            {
                cbNotify.Items.Add(notify);
                // Matching uses ID_KIZ_ERR_NOTIFY_GLOBAL; a saved notification that is deleted or
                // absent from the loaded list leaves nothing selected.
                if (_settings.KizErrNotify != null && notify.ID_KIZ_ERR_NOTIFY_GLOBAL == _settings.KizErrNotify.ID_KIZ_ERR_NOTIFY_GLOBAL)
                    cbNotify.SelectedItem = notify;
            }
        }

        public void SaveSettings()
        {
            var notify = cbNotify.SelectedItem as KIZ_ERR_NOTIFY;
            // With nothing selected, the previously stored notification is kept.
            if (notify != null)
                _settings.KizErrNotify = notify;
        }

        public event EventHandler ControlDataChanged;

        private void OnControlDataChanged()
        {
            // The handler is copied to a local first, so a subscriber removed between the check
            // and the call cannot turn the call into a null invocation.
            var handler = ControlDataChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
