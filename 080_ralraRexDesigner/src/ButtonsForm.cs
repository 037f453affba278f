/*
 * Edits one MetaButtonGroup in a dialog. InitForm must run first: it creates a new group, loads
 * one by id, or loads one and gives it a fresh Id, then binds it to a header control and to a list
 * editor of its MetaButton items. When the user presses Ok, the values are copied back from the
 * controls, checked, and saved through MetaStoreBl, and the dialog closes with DialogResult.OK.
 * Callers read the result through EditValue.
 */
using ralraRex.MetaData.Core;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Designer
{
    public class ButtonsForm : Form
    {
        /// <summary>
        /// Set only by InitForm and null until it runs; EditValue exposes this same reference after
        /// the dialog closes.
        /// </summary>
        private MetaButtonGroup editValue = null;
        private UCButtonsPanel ucButtonsPanel;
        private UCListEdit ucMapperList;
        private MetaData.Core.Controls.UcMetaBase ucMetaObject;

        private Container components = null;

        public ButtonsForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which is what creates ucButtonsPanel.
            this.ucButtonsPanel.ButtonOk.Text = "Ok";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucButtonsPanel = new UCButtonsPanel();
            this.ucMapperList = new ralraRex.MetaData.Core.UCListEdit();
            this.ucMetaObject = new MetaData.Core.Controls.UcMetaBase();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucButtonsPanel.Location = new System.Drawing.Point(0, 438);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(694, 30);
            this.ucButtonsPanel.TabIndex = 5;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // ucMapperList
            // 
            this.ucMapperList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucMapperList.Location = new System.Drawing.Point(0, 86);
            this.ucMapperList.Name = "ucMapperList";
            this.ucMapperList.Size = new System.Drawing.Size(694, 352);
            this.ucMapperList.TabIndex = 22;
            // 
            // ucMetaObject
            // 
            this.ucMetaObject.Location = new System.Drawing.Point(4, 4);
            this.ucMetaObject.Name = "ucMetaObject";
            this.ucMetaObject.Size = new System.Drawing.Size(678, 76);
            this.ucMetaObject.TabIndex = 23;
            // 
            // ButtonsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(694, 468);
            this.Controls.Add(this.ucMetaObject);
            this.Controls.Add(this.ucMapperList);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "ButtonsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка кнопок";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Возвращает редактируемое значение
        /// </summary>
        public MetaButtonGroup EditValue
        {
            get { return editValue; }
        }

        public void InitForm(string itemId, EEditMode editMode)
        {
            // Reset first, so that an editMode other than the three handled below leaves null and
            // reaches the exception.
            editValue = null;
            if (editMode == EEditMode.NewObject)
            {
                editValue = new MetaButtonGroup();
            }
            else if (editMode == EEditMode.EditObject)
                editValue = MetaData.Client.AppManager.MetaStoreBl.Load(itemId, typeof(MetaButtonGroup)) as MetaButtonGroup;
            else if (editMode == EEditMode.CloneObject)
            {
                // A clone loads the source and replaces its Id with a new Guid, so the copy no
                // longer carries the source's Id.
                editValue = MetaData.Client.AppManager.MetaStoreBl.Load(itemId, typeof(MetaButtonGroup)) as MetaButtonGroup;
                if (editValue != null)
                    editValue.Id = Guid.NewGuid().ToString();
            }
            // Catches both a failed Load, including a loaded object that is not a MetaButtonGroup
            // because of the "as" cast, and an unhandled editMode.
            if (editValue == null)
                throw new Exception(string.Format("Плагин [{0}] не найден, возможно его удалили.", itemId));
            // The enum name is appended to the caption, for example "Настройка кнопок:
            // EditObject"; each further call appends again.
            this.Text = string.Format("{0}: {1}", this.Text, editMode);
            ucMetaObject.Initialize(editValue);
            // The list editor is limited to the MetaButton type and works on the group's
            // MetaButtons collection.
            ucMapperList.Initialize(new Type[] { typeof(MetaButton) }, editValue.MetaButtons);
            Item2Controls();
        }

        private void Item2Controls()
        {
            ucMetaObject.Object2Controls();
        }

        private void Controls2Item()
        {
            ucMetaObject.Controls2Object();
        }

        /// <summary>
        /// Проверить введенные значения
        /// </summary>
        private bool ValidValues()
        {
            // If the header fields fail their check, the buttons are not examined.
            if (!ucMetaObject.ValidValues())
                return false;

            string mess = null;
            // Заполнение мнемокодов
            foreach (MetaButton mb in editValue.MetaButtons)
            {
                // Stops at the first bad button and selects and focuses it. Mnemocode is checked
                // before ImageName, so a button missing both reports the mnemocode.
                if (string.IsNullOrEmpty(mb.Mnemocode))
                {
                    mess = "Не заполнен мнемокод картинки";
                    ucMapperList.SelectItem(mb);
                    ucMapperList.Focus();
                    break;
                }
                if (string.IsNullOrEmpty(mb.ImageName))
                {
                    mess = "Не задан файл картинки";
                    ucMapperList.SelectItem(mb);
                    ucMapperList.Focus();
                    break;
                }
            }
            if (mess != null)
            {
                Logger.ShowInfo(mess);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Сохранить значения
        /// </summary>
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            try
            {
                // Copies the controls into editValue before validating, so the checks see what the
                // user entered.
                Controls2Item();

                if (!ValidValues())
                    return;

                MetaData.Client.AppManager.MetaStoreBl.Save(editValue);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception exp)
            {
                // On any failure the dialog stays open and DialogResult is not set.
                Logger.ShowInfo("Ошибка сохранения", exp);
            }
        }
    }
}
