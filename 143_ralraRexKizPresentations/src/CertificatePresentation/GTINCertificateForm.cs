/*
 * Shows a fixed-size settings dialog whose fields are bound one-way to an object returned by the
 * BeforeShow handler. When the form is shown, SetDataSource rebinds each control so that source
 * changes refresh it, while edits reach the source only when a control loses focus. OK runs
 * AfterClose and then closes with DialogResult.OK. If AfterClose throws, the exception is traced
 * and the dialog stays open.
 */
namespace ralraRex.Kiz.Presentations.CertificatePresentation
{
    using Extensions.Bases;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class GTINCertificateForm : Form, IGTINCertificateView
    {
        private IContainer components;
        private Label labelServiceHost;
        private Label labelClientId;
        private Label labelClientSecret;
        private Label labelEfHost;
        private Button buttonOk;
        private Button buttonCancel;
        private TextBox textEfHost;
        private TextBox textClientSecret;
        private TextBox textClientId;
        private TextBox textServiceHost;
        private CheckBox checkEfUse;
        private Label labelEfPort;
        private NumericUpDown numericEfPort;
        private Button buttonUkep;

        /// <summary>
        /// Returns the object whose ServiceHost, ClientId, ClientSecret, EfHost, EfPort and EfUse
        /// properties the controls bind to.
        /// </summary>
        public event Func<object> BeforeShow;

        public event Action AfterClose;

        public GTINCertificateForm()
        {
            this.InitializeComponent();
            this.DialogResult = DialogResult.None;
            // Binding happens on Shown rather than here, so handlers attached to BeforeShow after
            // construction are still used.
            this.Shown += new EventHandler(this.GTINCertificateFormShown);
        }

        private void GTINCertificateFormShown(object sender, EventArgs e)
        {
            // The lambda calls the BeforeShow delegate and binds whatever object it returns.
            this.BeforeShow.With<Func<object>>(delegate (Func<object> x) {
                this.SetDataSource(x());
            });
        }

        private void OkClick(object sender, EventArgs e)
        {
            try
            {
                this.AfterClose.With<Action>(delegate (Action x) {
                    x();
                });
                // This is reached only when AfterClose did not throw, so a failed AfterClose never
                // yields OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exception)
            {
                // The failure goes only to trace listeners: the user sees no message, and the form
                // keeps its current values.
                Trace.WriteLine(exception);
            }
        }

        private void CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void SetDataSource(object dataSource)
        {
            // Removing and then re-adding the handler keeps exactly one LostFocus subscription on
            // repeated calls. Clearing the bindings first avoids a second binding on the same
            // property, which WinForms rejects. Never stops edits from flowing to the source
            // automatically, while OnPropertyChanged still pushes source changes into the control.
            // Every control below repeats this pattern.
            this.textServiceHost.LostFocus -= new EventHandler(TextLostFocus);
            this.textServiceHost.LostFocus += new EventHandler(TextLostFocus);
            this.textServiceHost.DataBindings.Clear();
            this.textServiceHost.DataBindings.Add(new Binding("Text", dataSource, "ServiceHost")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
            this.textClientId.LostFocus -= new EventHandler(TextLostFocus);
            this.textClientId.LostFocus += new EventHandler(TextLostFocus);
            this.textClientId.DataBindings.Clear();
            this.textClientId.DataBindings.Add(new Binding("Text", dataSource, "ClientId")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
            this.textClientSecret.LostFocus -= new EventHandler(TextLostFocus);
            this.textClientSecret.LostFocus += new EventHandler(TextLostFocus);
            this.textClientSecret.DataBindings.Clear();
            this.textClientSecret.DataBindings.Add(new Binding("Text", dataSource, "ClientSecret")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
            this.textEfHost.LostFocus -= new EventHandler(TextLostFocus);
            this.textEfHost.LostFocus += new EventHandler(TextLostFocus);
            this.textEfHost.DataBindings.Clear();
            this.textEfHost.DataBindings.Add(new Binding("Text", dataSource, "EfHost")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
            this.numericEfPort.LostFocus -= new EventHandler(TextLostFocus);
            this.numericEfPort.LostFocus += new EventHandler(TextLostFocus);
            this.numericEfPort.DataBindings.Clear();
            // Binds Value rather than Text, so EfPort must convert to decimal within the spinner's
            // 0 to 65535 range.
            this.numericEfPort.DataBindings.Add(new Binding("Value", dataSource, "EfPort")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
            this.checkEfUse.LostFocus -= new EventHandler(TextLostFocus);
            this.checkEfUse.LostFocus += new EventHandler(TextLostFocus);
            this.checkEfUse.DataBindings.Clear();
            this.checkEfUse.DataBindings.Add(new Binding("Checked", dataSource, "EfUse")
            {
                DataSourceUpdateMode = DataSourceUpdateMode.Never,
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
            });
        }

        private static void TextLostFocus(object sender, EventArgs e)
        {
            var control = sender as Control;
            // Writes only the first binding, which is the single one SetDataSource adds to each
            // control. Controls without bindings are ignored.
            if (control != null && control.DataBindings.Count > 0)
            {
                control.DataBindings[0].WriteValue();
            }
        }

        private void CheckEfUseChanged(object sender, EventArgs e)
        {
            // The host and port labels and inputs are enabled only while the checkbox is checked.
            this.labelEfHost.Enabled =
            this.labelEfPort.Enabled =
            this.textEfHost.Enabled =
            this.numericEfPort.Enabled =
                this.checkEfUse.Checked;
        }

        private void ButtonUkepClick(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelServiceHost = new Label();
            this.labelClientId = new Label();
            this.labelClientSecret = new Label();
            this.labelEfHost = new Label();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.textServiceHost = new TextBox();
            this.textClientId = new TextBox();
            this.textClientSecret = new TextBox();
            this.textEfHost = new TextBox();
            this.checkEfUse = new CheckBox();
            this.labelEfPort = new Label();
            this.numericEfPort = new NumericUpDown();
            this.buttonUkep = new Button();
            ((ISupportInitialize)this.numericEfPort).BeginInit();
            this.SuspendLayout();
            // 
            // labelServiceHost
            // 
            this.labelServiceHost.AutoSize = true;
            this.labelServiceHost.Location = new Point(10, 10);
            this.labelServiceHost.Margin = new Padding(0);
            this.labelServiceHost.Name = "labelServiceHost";
            this.labelServiceHost.Size = new Size(209, 13);
            this.labelServiceHost.TabIndex = 0;
            this.labelServiceHost.Text = "Адрес сервиса АПИ ГИС \"Маркировка\"";
            // 
            // labelClientId
            // 
            this.labelClientId.AutoSize = true;
            this.labelClientId.Location = new Point(10, 60);
            this.labelClientId.Margin = new Padding(0);
            this.labelClientId.Name = "labelClientId";
            this.labelClientId.Size = new Size(244, 13);
            this.labelClientId.TabIndex = 2;
            this.labelClientId.Text = "Идентификатор еФармы в ГИС \"Маркировка\"";
            // 
            // labelClientSecret
            // 
            this.labelClientSecret.AutoSize = true;
            this.labelClientSecret.Location = new Point(275, 60);
            this.labelClientSecret.Margin = new Padding(0);
            this.labelClientSecret.Name = "labelClientSecret";
            this.labelClientSecret.Size = new Size(190, 13);
            this.labelClientSecret.TabIndex = 4;
            this.labelClientSecret.Text = "Ключ еФармы в ГИС \"Маркировка\"";
            // 
            // labelEfHost
            // 
            this.labelEfHost.AutoSize = true;
            this.labelEfHost.Location = new Point(10, 140);
            this.labelEfHost.Margin = new Padding(0);
            this.labelEfHost.Name = "labelEfHost";
            this.labelEfHost.Size = new Size(115, 13);
            this.labelEfHost.TabIndex = 6;
            this.labelEfHost.Text = "Адрес сервиса F3Tail";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new Point(359, 205);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 14;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Location = new Point(449, 205);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.CancelClick);
            // 
            // textServiceHost
            // 
            this.textServiceHost.Location = new Point(10, 30);
            this.textServiceHost.Name = "textServiceHost";
            this.textServiceHost.Size = new Size(515, 20);
            this.textServiceHost.TabIndex = 16;
            // 
            // textClientId
            // 
            this.textClientId.Location = new Point(10, 80);
            this.textClientId.Name = "textClientId";
            this.textClientId.Size = new Size(250, 20);
            this.textClientId.TabIndex = 17;
            // 
            // textClientSecret
            // 
            this.textClientSecret.Location = new Point(275, 80);
            this.textClientSecret.Name = "textClientSecret";
            this.textClientSecret.Size = new Size(250, 20);
            this.textClientSecret.TabIndex = 18;
            // 
            // textEfHost
            // 
            this.textEfHost.Location = new Point(10, 160);
            this.textEfHost.Name = "textEfHost";
            this.textEfHost.Size = new Size(370, 20);
            this.textEfHost.TabIndex = 19;
            // 
            // checkEfUse
            // 
            this.checkEfUse.AutoSize = true;
            this.checkEfUse.Location = new Point(10, 110);
            this.checkEfUse.Name = "checkEfUse";
            this.checkEfUse.Size = new Size(333, 17);
            this.checkEfUse.TabIndex = 20;
            this.checkEfUse.Text = "Использовать сервис F3Tail для связи с ГИС \"Маркировка\"";
            this.checkEfUse.UseVisualStyleBackColor = true;
            this.checkEfUse.CheckedChanged += new EventHandler(this.CheckEfUseChanged);
            // 
            // labelEfPort
            // 
            this.labelEfPort.AutoSize = true;
            this.labelEfPort.Location = new Point(390, 140);
            this.labelEfPort.Margin = new Padding(0);
            this.labelEfPort.Name = "labelEfPort";
            this.labelEfPort.Size = new Size(32, 13);
            this.labelEfPort.TabIndex = 21;
            this.labelEfPort.Text = "Порт";
            // 
            // numericEfPort
            // 
            this.numericEfPort.Location = new Point(390, 160);
            this.numericEfPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericEfPort.Name = "numericEfPort";
            this.numericEfPort.Size = new Size(134, 20);
            this.numericEfPort.TabIndex = 22;
            this.numericEfPort.TextAlign = HorizontalAlignment.Right;
            // 
            // buttonUkep
            // 
            this.buttonUkep.Location = new Point(10, 205);
            this.buttonUkep.Name = "buttonUkep";
            this.buttonUkep.Size = new Size(120, 23);
            this.buttonUkep.TabIndex = 23;
            this.buttonUkep.Text = "Регистрация УКЭП";
            this.buttonUkep.UseVisualStyleBackColor = true;
            this.buttonUkep.Click += new EventHandler(this.ButtonUkepClick);
            // 
            // GTINCertificateForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(534, 241);
            this.Controls.Add(this.buttonUkep);
            this.Controls.Add(this.numericEfPort);
            this.Controls.Add(this.labelEfPort);
            this.Controls.Add(this.checkEfUse);
            this.Controls.Add(this.textServiceHost);
            this.Controls.Add(this.textClientId);
            this.Controls.Add(this.textClientSecret);
            this.Controls.Add(this.textEfHost);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelEfHost);
            this.Controls.Add(this.labelClientSecret);
            this.Controls.Add(this.labelClientId);
            this.Controls.Add(this.labelServiceHost);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTINCertificateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Настройки ГИС \"Маркировка\"";
            ((ISupportInitialize)this.numericEfPort).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        DialogResult IGTINCertificateView.ShowDialog()
        {
            // Inside the class, this call resolves to Form.ShowDialog rather than this explicit
            // implementation, so it does not recurse.
            return this.ShowDialog();
        }

        void IGTINCertificateView.Show()
        {
            this.Show();
        }
    }
}
