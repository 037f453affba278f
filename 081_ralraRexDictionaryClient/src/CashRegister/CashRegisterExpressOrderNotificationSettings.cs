/*
 * Edits express-order notification settings held as XML. Init deserializes the XML into settings,
 * falling back to defaults when it cannot be read, and loads the two numeric fields. Each field
 * edit raises Changed, and ToXml writes the field values back into that same settings object and
 * serializes it. Init must run before ToXml, since only Init creates settings.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using System;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.CashRegister
{
    public partial class CashRegisterExpressOrderNotificationSettings : UserControl, ICashRegisterSettings
    {
        private ExpressOrderNotificationSettings settings;
        public CashRegisterExpressOrderNotificationSettings()
        {
            InitializeComponent();
        }
        public void Init(string xmlValue)
        {
            try
            {
                settings = SysOption.Deserialize<ExpressOrderNotificationSettings>(xmlValue);
            }
            catch (Exception)
            {
                settings = new ExpressOrderNotificationSettings();
            }

            // Loaded values must stay within the designer ranges (0–180 and 0–300), because
            // NumericUpDown throws when Value is outside Minimum..Maximum. A value that differs
            // from the current one also raises Changed here.
            nudPollInterval.Value = settings.PollTimerMinutes;
            nudNotificationLifetime.Value = settings.NotificationLifetime;
        }

        public string ToXml()
        {
            settings.PollTimerMinutes = (int)nudPollInterval.Value;
            settings.NotificationLifetime = (int)nudNotificationLifetime.Value;

            var xml = SysOption.Serialize(settings);

            return xml;
        }

        public event EventHandler<EventArgs> Changed;

        public Control GetControl()
        {
            return this;
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(sender, e);
        }

        private void nudPollInterval_ValueChanged(object sender, EventArgs e)
        {
            OnChanged(sender, e);
        }

        private void nudNotificationLifetime_ValueChanged(object sender, EventArgs e)
        {
            OnChanged(sender, e);
        }
    }
}
