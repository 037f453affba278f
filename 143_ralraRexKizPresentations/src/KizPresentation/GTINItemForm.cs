/*
 * Runs a one-box dialog for entering codes one at a time. On Return the text goes to the InputKiz
 * subscriber, which returns an InputKizEventArgs. The form then shows any error, updates the goods
 * name and title, clears the box, and closes with OK once the result says input is complete. The
 * IGTINItemView members forward ShowDialog and Show to the form.
 */
using System;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class GTINItemForm : Form, IGTINItemView
    {
        private Label labelGoods;
        private TextBox textKiz;

        /// <summary>
        /// Being a delegate with a return value, the event yields only the last subscriber's result
        /// if several are attached.
        /// </summary>
        public event Func<string, InputKizEventArgs> InputKiz;


        public GTINItemForm()
        {
            InitializeComponent();
            DialogResult = DialogResult.Cancel;
        }


        public string Kiz { get { return textKiz.Text; } }

        public void SetInfo(string info)
        {
            this.Text = info;
        }

        public void SetName(string name)
        {
            labelGoods.Text = name;
        }

        /// <summary>
        /// Return is caught here, before the multiline text box handles it. Masking with KeyCode
        /// drops modifiers, so Shift+Return is treated the same way.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Return:
                    // No subscriber falls through to base handling; blank text is swallowed. Returning true
                    // in the branch also stops the multiline box from inserting a newline.
                    if (!string.IsNullOrWhiteSpace(Kiz) && InputKiz != null)
                    {
                        var inputKiz = InputKiz.Invoke(Kiz);

                        if (!string.IsNullOrWhiteSpace(inputKiz.Error))
                        {
                            MessageBox.Show(inputKiz.Error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        if (!string.IsNullOrWhiteSpace(inputKiz.Name))
                        {
                            SetName(inputKiz.Name);
                        }

                        if (!string.IsNullOrWhiteSpace(inputKiz.Info))
                        {
                            Text = inputKiz.Info;
                        }

                        // The box is cleared after every submission, accepted or rejected, so the
                        // next scan starts empty.
                        textKiz.Text = string.Empty;

                        if (inputKiz.IsCompleted)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }

                        return true;
                    }
                    if (string.IsNullOrWhiteSpace(Kiz))
                    {
                        return true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        DialogResult IGTINItemView.ShowDialog()
        {
            return ShowDialog();
        }

        void IGTINItemView.Show()
        {
            base.Show();
        }

        private void InitializeComponent()
        {
            labelGoods = new Label();
            textKiz = new TextBox();
            SuspendLayout();

            labelGoods.Dock = DockStyle.Top;
            labelGoods.Location = new System.Drawing.Point(10, 0);
            labelGoods.Name = "labelGoods";
            labelGoods.Size = new System.Drawing.Size(564, 50);
            labelGoods.TabIndex = 0;
            labelGoods.Text = "Goods:";
            labelGoods.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            textKiz.Dock = DockStyle.Fill;
            textKiz.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (204)));
            textKiz.Location = new System.Drawing.Point(10, 50);
            textKiz.Multiline = true;
            textKiz.Name = "textKiz";
            textKiz.Size = new System.Drawing.Size(564, 40);
            textKiz.TabIndex = 0;

            ClientSize = new System.Drawing.Size(584, 110);
            Controls.Add(textKiz);
            Controls.Add(labelGoods);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GTINItemForm";
            Padding = new Padding(10, 0, 10, 20);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Ввод КИЗ";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
