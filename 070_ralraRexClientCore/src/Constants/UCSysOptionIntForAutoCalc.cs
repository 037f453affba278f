/*
 * Edits a system option holding an on/off flag and an interval in minutes, stored as XML that
 * ObjectXmlSerializer writes from IntervalSettings. Object2Control parses the option value into
 * settings, falling back to defaults if parsing fails, and fills a checkbox and a numeric box.
 * Control2Object builds settings from the controls, writes their XML back and remembers the
 * option. ValidateValues reads the remembered option's stored XML rather than the controls, so it
 * checks whatever was last loaded or saved. Clearing the checkbox disables the numeric box and
 * resets it to zero.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionIntForAutoCalc : UserControl, ISysOptionEditor
    {
        #region Fields

        protected SYS_OPTION editObject;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Label nameLabel;
        protected ralraRex.CommonEx.Controls.ralraRexNumericBox txtValue;
        protected System.Windows.Forms.CheckBox chkEnabled;

        #endregion Fields

        #region Constructors

        public UCSysOptionIntForAutoCalc()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region ISysOptionEditor Members

        /// <summary>
        /// Returns null if no option has been loaded yet. When enabled, an interval of 0 gives the
        /// required-value error, 1 to 9 give the under-10-minutes error, and 10 or more pass.
        /// Unlike in Object2Control, an XML parse failure here is not caught.
        /// </summary>
        public virtual Exception ValidateValues()
        {
            Exception ex = null;

            if (editObject != null)
            {
                IntervalSettings settings = new IntervalSettings();
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(editObject.VALUE);
                settings = (IntervalSettings)ObjectXmlSerializer.FromXml(xmlDoc, typeof(IntervalSettings));
                if (settings.Enabled)
                {
                    if (settings.Interval > 0 && settings.Interval < 10)
                    {
                        ex = new Exception(String.Format("Значение интервала перерасчета спеццен не может быть меньше 10 минут."));
                    }
                    if (settings.Interval == 0)
                    {
                        ex = new Exception(String.Format("Значение интервала запуска перерасчета спеццен обязательно для заполнения."));
                    }
                }
            }

            return ex;
        }

        public void Control2Object(SYS_OPTION item)
        {
            IntervalSettings settings = new IntervalSettings();

            Control2Object(settings);

            // Only the document's InnerXml is stored; Object2Control and ValidateValues load it
            // back with LoadXml.
            item.VALUE = ObjectXmlSerializer.ToXml(settings).InnerXml;

            // Remembered so that a following ValidateValues checks the value just written.
            editObject = item;
        }

        void Control2Object(IntervalSettings settings)
        {
            settings.Enabled = chkEnabled.Checked;

            // Convert.ToInt32 rounds the decimal, although the box is set up with no decimal
            // places.
            settings.Interval = Convert.ToInt32(txtValue.Value);
        }

        public void Object2Control(SYS_OPTION item)
        {
            // Stored before parsing, so later validation reads this option's value.
            editObject = item;

            IntervalSettings settings;

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.LoadXml(item.VALUE);
                settings = (IntervalSettings)ObjectXmlSerializer.FromXml(xmlDoc, typeof(IntervalSettings));
            }
            catch
            {
                // Missing or malformed XML falls back to a new instance: disabled, interval 0.
                settings = new IntervalSettings();
            }

            Object2Control(settings);
        }

        void Object2Control(IntervalSettings settings)
        {
            chkEnabled.Checked = settings.Enabled;
            txtValue.Value = settings.Interval;
            // Called explicitly because CheckedChanged fires only when the checkbox state actually
            // changes; when disabled, this also overwrites the interval just loaded with 0.
            SetControlsState();
        }

        public UserControl Control
        {
            get { return this; }
        }

        #endregion ISysOptionEditor Members

        private void ChkEnabledCheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Zeroing on disable means a disabled option is saved with interval 0.
        /// </summary>
        private void SetControlsState()
        {
            txtValue.Enabled = chkEnabled.Checked;
            if (!chkEnabled.Checked)
            {
                txtValue.Value = 0.0M;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The numeric box starts disabled at 0 with no decimal places, matching the initially
        /// unchecked checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.txtValue = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(6, 6);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(76, 17);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Включено";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.ChkEnabledCheckedChanged);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(3, 26);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(141, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Интервал расчета (минут):";
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.BackColor = System.Drawing.SystemColors.Window;
            this.txtValue.DecimalPlaces = 0;
            this.txtValue.DecimalSeparator = '.';
            this.txtValue.Enabled = false;
            this.txtValue.Location = new System.Drawing.Point(150, 23);
            this.txtValue.MaxLength = 8;
            this.txtValue.Name = "txtValue";
            this.txtValue.Positive = true;
            this.txtValue.Size = new System.Drawing.Size(126, 20);
            this.txtValue.TabIndex = 2;
            this.txtValue.Text = "0";
            this.txtValue.ThousandSeparator = '\0';
            this.txtValue.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.txtValue.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // UCSysOptionIntForAutoCalc
            // 
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.nameLabel);
            this.Name = "UCSysOptionIntForAutoCalc";
            this.Size = new System.Drawing.Size(279, 46);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    #region class IntervalSettings

    /// <summary>
    /// Settings object whose two XmlProperty-marked properties are read and written by
    /// ObjectXmlSerializer; a new instance is disabled with interval 0.
    /// </summary>
    public class IntervalSettings
    {
        #region Fields

        int _interval;
        bool _enabled;

        #endregion Fields

        public IntervalSettings()
        {
        }

        #region XML-serialiable Properties

        [XmlProperty]
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        [XmlProperty]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        #endregion XML-serialiable Properties
    }

    #endregion class IntervalSettings
}
