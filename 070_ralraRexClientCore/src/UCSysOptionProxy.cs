/*
 * Edits one SYS_OPTION whose VALUE holds the XML form of ProxySettings: whether to use a proxy,
 * and its address, port, user name and password. Object2Control fills the fields from VALUE,
 * Control2Object writes them back, and the checkbox enables or disables the group of fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Настройки прокси-сервера
    /// </summary>
    public class UCSysOptionProxy : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private CheckBox chkUseProxy;
        private GroupBox groupBox1;
        private NumericUpDown txtProxyPort;
        private TextBox txtProxyPassword;
        private TextBox txtProxyUser;
        private TextBox txtProxyAddress;
        private Label label14;
        private Label label13;
        private Label label11;
        private Label label12;

        public UCSysOptionProxy()
        {
            InitializeComponent();
	    // Subscribed after InitializeComponent, so the designer setup does not run the handler.
	    chkUseProxy.CheckedChanged += chkUseProxy_CheckedChanged;
        }

        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            var opt = new ProxySettings();
            opt.UseProxy = chkUseProxy.Checked;
            opt.Address = txtProxyAddress.Text;
            opt.Password = txtProxyPassword.Text;
            opt.Port = (int)txtProxyPort.Value;
            opt.User = txtProxyUser.Text;

            item.VALUE = ObjectXmlSerializer.ToXml(opt).InnerXml;
        }

        /// <summary>
        /// If VALUE is empty or cannot be read as ProxySettings, the exception is swallowed and
        /// default settings are shown instead.
        /// </summary>
        public void Object2Control(SYS_OPTION item)
        {
            XmlDocument doc = new XmlDocument();
            ProxySettings opt;
            try
            {
                doc.LoadXml(item.VALUE);
                opt = (ProxySettings)doc.FromXml(typeof(ProxySettings));
            }
            catch
            {
                opt = new ProxySettings();
            }
            // groupBox1 starts disabled, so the CheckedChanged handler only enables it when the
            // stored flag is true.
            chkUseProxy.Checked = opt.UseProxy;
            txtProxyAddress.Text = opt.Address;
            txtProxyPassword.Text = opt.Password;
            // The spinner accepts 0 to 65535; a stored port outside that range makes this
            // assignment throw, because it sits outside the try.
            txtProxyPort.Value = opt.Port;
            txtProxyUser.Text = opt.User;
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = chkUseProxy.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            chkUseProxy = new CheckBox();
            groupBox1 = new GroupBox();
            txtProxyPort = new NumericUpDown();
            txtProxyPassword = new TextBox();
            txtProxyUser = new TextBox();
            txtProxyAddress = new TextBox();
            label14 = new Label();
            label13 = new Label();
            label11 = new Label();
            label12 = new Label();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)txtProxyPort).BeginInit();
            SuspendLayout();
            // 
            // chkUseProxy
            // 
            chkUseProxy.AutoSize = true;
            chkUseProxy.Location = new Point(29, 19);
            chkUseProxy.Name = "chkUseProxy";
            chkUseProxy.Size = new Size(138, 17);
            chkUseProxy.TabIndex = 16;
            chkUseProxy.Text = "Использовать прокси";
            chkUseProxy.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(txtProxyPort);
            groupBox1.Controls.Add(txtProxyPassword);
            groupBox1.Controls.Add(txtProxyUser);
            groupBox1.Controls.Add(txtProxyAddress);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label12);
            groupBox1.Enabled = false;
            groupBox1.Location = new Point(21, 21);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(478, 94);
            groupBox1.TabIndex = 17;
            groupBox1.TabStop = false;
            // 
            // txtProxyPort
            // 
            txtProxyPort.Location = new Point(56, 59);
            txtProxyPort.Maximum = 65535;
            txtProxyPort.Name = "txtProxyPort";
            txtProxyPort.Size = new Size(71, 20);
            txtProxyPort.TabIndex = 3;
            // 
            // txtProxyPassword
            // 
            txtProxyPassword.Location = new Point(376, 59);
            txtProxyPassword.Name = "txtProxyPassword";
            txtProxyPassword.PasswordChar = '*';
            txtProxyPassword.Size = new Size(96, 20);
            txtProxyPassword.TabIndex = 7;
            // 
            // txtProxyUser
            // 
            txtProxyUser.Location = new Point(222, 59);
            txtProxyUser.Name = "txtProxyUser";
            txtProxyUser.Size = new Size(94, 20);
            txtProxyUser.TabIndex = 5;
            // 
            // txtProxyAddress
            // 
            txtProxyAddress.Location = new Point(56, 26);
            txtProxyAddress.Name = "txtProxyAddress";
            txtProxyAddress.Size = new Size(416, 20);
            txtProxyAddress.TabIndex = 1;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(322, 63);
            label14.Name = "label14";
            label14.Size = new Size(48, 13);
            label14.TabIndex = 6;
            label14.Text = "Пароль:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(133, 63);
            label13.Name = "label13";
            label13.Size = new Size(83, 13);
            label13.TabIndex = 4;
            label13.Text = "Пользователь:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(6, 30);
            label11.Name = "label11";
            label11.Size = new Size(41, 13);
            label11.TabIndex = 0;
            label11.Text = "Адрес:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(6, 63);
            label12.Name = "label12";
            label12.Size = new Size(35, 13);
            label12.TabIndex = 2;
            label12.Text = "Порт:";
            // 
            // UCSysOptionProxy
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chkUseProxy);
            Controls.Add(groupBox1);
            Name = "UCSysOptionProxy";
            Size = new Size(517, 118);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)txtProxyPort).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
