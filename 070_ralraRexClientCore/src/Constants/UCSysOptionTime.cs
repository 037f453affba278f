/*
 * Edits an on/off flag and an hours:minutes time, and stores them as a serialized TimeSettings
 * object in a system option value. The checkbox drives SetControlsState, which enables the masked
 * box and blanks it when the option is off. A TextChanged handler resets out-of-range hours or
 * minutes to 00. The save path splits the text on ':' and turns unparsable parts into 0.
 */
namespace ralraRex.Client.Core.Constants
{
    using ralraRex.BusinessObjects;
    using ralraRex.CommonEx.StockFilter.New;
    using ralraRex.MetaData.Server;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    public class UCSysOptionTime : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private CheckBox chkEnabled;
        private MaskedTextBox mtbTime;

        public UCSysOptionTime()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the initially unchecked box starts disabled and
            // blank.
            this.SetControlsState();
        }

        private void ChkEnabledCheckedChanged(object sender, EventArgs e)
        {
            this.SetControlsState();
        }

        public virtual Exception ValidateValues()
        {
            return null;
        }

        public virtual void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            // A fresh TimeSettings is filled from the controls, so only Enabled, Hours, Minutes
            // and Seconds reach the stored XML.
            TimeSettings settings = new TimeSettings();
            this.Control2Object(settings);
            item.VALUE = ralraRex.MetaData.Server.ObjectXmlSerializer.ToXml(settings).InnerXml;
        }

        private void Control2Object(TimeSettings settings)
        {
            settings.Enabled = this.chkEnabled.Checked;
            string[] strArray = this.mtbTime.Text.Split(new char[] { ':' });
            int hours = 0;
            // A TryParse failure leaves 0, so a blank or disabled box ("  :") saves as 00:00.
            // Seconds are always saved as 0.
            int.TryParse(strArray[0], out hours);
            settings.Hours = hours;
            int minutes = 0;
            int.TryParse(strArray[1], out minutes);
            settings.Minutes = minutes;
            settings.Seconds = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkEnabled = new CheckBox();
            this.mtbTime = new MaskedTextBox();
            base.SuspendLayout();
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(3, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new Size(0x5d, 0x11);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Установлено";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new EventHandler(this.ChkEnabledCheckedChanged);
            this.mtbTime.Location = new Point(0x67, 3);
            this.mtbTime.Mask = "00:00";
            this.mtbTime.Name = "mtbTime";
            this.mtbTime.Size = new Size(0x24, 20);
            this.mtbTime.TabIndex = 8;
            this.mtbTime.ValidatingType = typeof(DateTime);
            this.mtbTime.TextChanged += new EventHandler(this.mtbTime_TextChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.mtbTime);
            base.Controls.Add(this.chkEnabled);
            base.Name = "UCSysOptionTime";
            base.Size = new Size(0xc6, 0x3a);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void mtbTime_TextChanged(object sender, EventArgs e)
        {
            string[] strArray = this.mtbTime.Text.Split(new char[] { ':' });
            if (strArray.Length == 2)
            {
                // Hours above 23 become 00; for example, "25:30" becomes "00:30". Assigning Text
                // raises this handler again, and it finds valid values the second time.
                if (!string.IsNullOrEmpty(strArray[0].Trim()) && (int.Parse(strArray[0]) > 0x17))
                {
                    this.mtbTime.Text = this.mtbTime.Text.Replace(strArray[0] + ":", "00:");
                }
                // Minutes above 59 become 00 in the same way. strArray was split before any hours
                // replacement, so the ":"+minutes pattern still matches.
                if (!string.IsNullOrEmpty(strArray[1].Trim()) && (int.Parse(strArray[1]) > 0x3b))
                {
                    this.mtbTime.Text = this.mtbTime.Text.Replace(":" + strArray[1], ":00");
                }
            }
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            TimeSettings settings;
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(item.VALUE);
                settings = (TimeSettings) ralraRex.MetaData.Server.ObjectXmlSerializer.FromXml(document, typeof(TimeSettings));
            }
            catch
            {
                // Empty or malformed XML falls back to default TimeSettings instead of failing.
                settings = new TimeSettings();
            }
            this.Object2Control(settings);
        }

        private void Object2Control(TimeSettings settings)
        {
            this.chkEnabled.Checked = settings.Enabled;
            // Formats with two digits to fit the "00:00" mask; for example, Hours=7 and Minutes=5
            // give "07:05".
            this.mtbTime.Text = string.Format("{0}:{1}", settings.Hours.ToString("00"), settings.Minutes.ToString("00"));
            this.SetControlsState();
        }

        private void SetControlsState()
        {
            this.mtbTime.Enabled = this.chkEnabled.Checked;
            if (!this.chkEnabled.Checked)
            {
                // Blanks the time when the option is turned off, so a later save stores 00:00 with
                // Enabled false.
                this.mtbTime.Text = "  :";
            }
        }

        public UserControl Control
        {
            get
            {
                return this;
            }
        }
    }
}
