/*
 * Edits two day counts, Reserve and Delay, stored as LgotaReserveConfiguration XML in a SYS_OPTION
 * value. Both can be changed only where ReplicationInfo reports this node as the center.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.SysOptions;
using ralraRex.MetaData.ReplicationInfo;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionLgotaReserveDays : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// The replication lookup waits until Load first reads IsCentral, and the answer is then
        /// cached for the control's lifetime.
        /// </summary>
        private readonly Lazy<bool> _lazyCentral;

        private IContainer components;
        private NumericUpDown edtReserve;
        private NumericUpDown edtDelay;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        public UCSysOptionLgotaReserveDays()
        {
            InitializeComponent();

            _lazyCentral = new Lazy<bool>(CheckIsCentral);
        }

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException outside 0..30, the range set in
        /// InitializeComponent, so a stored value above 30 fails on load.
        /// </summary>
        public int Reserve
        {
            get { return (int) edtReserve.Value; }
            set { edtReserve.Value = value; }
        }

        public int Delay
        {
            get { return (int) edtDelay.Value; }
            set { edtDelay.Value = value; }
        }

        private bool IsCentral
        {
            get { return _lazyCentral.Value; }
        }

        private bool CheckIsCentral()
        {
            return ReplicationInfo.IsReplConfigSelfIsCenter();
        }

        private void UCSysOptionLgotaReserveDays_Load(object sender, EventArgs e)
        {
            edtReserve.Enabled = IsCentral;
            edtDelay.Enabled = IsCentral;
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            var config = new LgotaReserveConfiguration(Reserve, Delay);

            item.VALUE = config.ToXml().InnerXml;
        }

        public void Object2Control(SYS_OPTION item)
        {
            LgotaReserveConfiguration config;

            // If Deserialize throws anything, a default LgotaReserveConfiguration is used instead;
            // range errors from the Reserve and Delay setters below are outside the try and are
            // not caught.
            try
            {
                config = LgotaReserveConfiguration.Deserialize(item.VALUE);

            }
            catch
            {
                config = new LgotaReserveConfiguration();
            }

            Reserve = config.Reserve;
            Delay = config.Delay;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Both spin boxes accept 0 to 30 days and start at 3, and Load is wired to the handler
        /// that enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.edtReserve = new NumericUpDown();
            this.edtDelay = new NumericUpDown();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            ((ISupportInitialize)(this.edtReserve)).BeginInit();
            ((ISupportInitialize)(this.edtDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // edtReserve
            // 
            this.edtReserve.Location = new Point(188, 19);
            this.edtReserve.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.edtReserve.Name = "edtReserve";
            this.edtReserve.Size = new Size(64, 20);
            this.edtReserve.TabIndex = 0;
            this.edtReserve.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // edtDelay
            // 
            this.edtDelay.Location = new Point(188, 45);
            this.edtDelay.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.edtDelay.Name = "edtDelay";
            this.edtDelay.Size = new Size(64, 20);
            this.edtDelay.TabIndex = 1;
            this.edtDelay.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Резервировать на ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 47);
            this.label2.Name = "label2";
            this.label2.Size = new Size(167, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Отсроченное обслуживание на ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(258, 21);
            this.label3.Name = "label3";
            this.label3.Size = new Size(31, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "дней";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(258, 47);
            this.label4.Name = "label4";
            this.label4.Size = new Size(31, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "дней";
            // 
            // UCSysOptionLgotaReserveDays
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.edtDelay);
            this.Controls.Add(this.edtReserve);
            this.Name = "UCSysOptionLgotaReserveDays";
            this.Size = new Size(299, 89);
            this.Load += new EventHandler(this.UCSysOptionLgotaReserveDays_Load);
            ((ISupportInitialize)(this.edtReserve)).EndInit();
            ((ISupportInitialize)(this.edtDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
