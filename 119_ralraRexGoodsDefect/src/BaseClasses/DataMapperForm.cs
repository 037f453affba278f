/*
 * Base dialog for editing a DataMapper's field mapping. Derived forms add their own controls and
 * implement IDataMapperFormMethods to move data between those controls and the mapper. Init fills
 * the controls, and OK runs SaveSettings. The dialog closes with OK only when saving succeeds or
 * no mapper is bound.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.BaseClasses
{
    /// <summary>
    /// Форма настройки соответствия полей (DataMapper.EditSettings): показывает сопоставление
    /// настройщика, по "OK" забирает его из элементов управления (IDataMapperFormMethods),
    /// проверяет и сохраняет в файл настроек, затем сообщает SettingsSaved.
    /// </summary>
    public class DataMapperForm : Form
    {
        private DataMapper mapper;

        protected Panel pBottom;
        protected Button bOK;
        protected Button bCancel;

        public DataMapperForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// bOK has no DialogResult of its own, so neither a click nor Enter (it is the
        /// AcceptButton) closes the form. bOK_Click sets the result only after saving.
        /// </summary>
        private void InitializeComponent()
        {
            pBottom = new Panel();
            bOK = new Button();
            bCancel = new Button();
            pBottom.SuspendLayout();
            SuspendLayout();

            bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOK.Location = new Point(463, 7);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 0;
            bOK.Text = "OK";
            bOK.Click += bOK_Click;

            bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(544, 7);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 1;
            bCancel.Text = "Отмена";

            pBottom.Controls.Add(bOK);
            pBottom.Controls.Add(bCancel);
            pBottom.Dock = DockStyle.Bottom;
            pBottom.Location = new Point(0, 203);
            pBottom.Name = "pBottom";
            pBottom.Size = new Size(625, 37);

            AcceptButton = bOK;
            CancelButton = bCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(625, 240);
            Controls.Add(pBottom);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataMapperForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Настройка соответствия полей";
            pBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Настройщик, чьё сопоставление правит форма.
        /// </summary>
        public DataMapper Mapper
        {
            get { return mapper; }
        }

        /// <summary>
        /// Настройки записаны в файл.
        /// </summary>
        public event EventHandler SettingsSaved;

        /// <summary>
        /// Привязать форму к настройщику и показать его сопоставление.
        /// </summary>
        public virtual void Init(DataMapper mapper)
        {
            this.mapper = mapper;
            // A form that does not implement the interface is only bound to the mapper; nothing is
            // copied into controls.
            IDataMapperFormMethods methods = this as IDataMapperFormMethods;
            if (methods != null)
            {
                methods.Object2Control();
                methods.SetControlsState();
            }
        }

        public DialogResult ShowForm()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Забирает сопоставление из формы и сохраняет его в файл настроек настройщика (для
        /// нового набора настроек имя файла спрашивается); true, если записано.
        /// </summary>
        protected virtual bool SaveSettings()
        {
            IDataMapperFormMethods methods = this as IDataMapperFormMethods;
            if (methods != null)
            {
                // Controls are copied into the mapper before validation. A failed ValidateObject
                // returns false, and the dialog stays open for correction.
                methods.Control2Object();
                if (!methods.ValidateObject())
                    return false;
            }

            string fileName = mapper.SettingsFileName;
            // Cancelling the save dialog also returns false, leaving the form open with nothing
            // written.
            if (string.IsNullOrEmpty(fileName))
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "Файлы настроек (*.xml)|*.xml|Все файлы|*.*";
                    dlg.DefaultExt = "xml";
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return false;
                    fileName = dlg.FileName;
                }
            }

            mapper.Save(fileName);
            // Raised only after Save returns, so an exception from Save skips the event and the
            // dialog stays open.
            if (SettingsSaved != null)
                SettingsSaved(this, EventArgs.Empty);
            return true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // With no mapper bound, the form closes with OK and nothing is saved.
            if (mapper == null || SaveSettings())
                DialogResult = DialogResult.OK;
        }
    }
}
