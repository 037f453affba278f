/*
 * A dialog for creating, editing or copying one PRICING_ADPRICE_SCALE_TYPE record, with a required
 * name and an optional description. Initialize must run before the form is shown: it gets the
 * business-logic object and loads or creates the record. On OK, the name is validated, the control
 * values are written back into the record, and the record is then inserted or updated according to
 * the edit mode. In Copy mode, a follow-up Copy call links the new row to the source row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Interfaces;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.Pricing.Client
{
    public class AdpriceScaleTypeForm : Form
    {
        #region Fields

        private PRICING_ADPRICE_SCALE_TYPE_BL _bl;
        private PRICING_ADPRICE_SCALE_TYPE _editItem;
        private EEditMode _editMode;
        /// <summary>
        /// Row id given to Initialize; in Copy mode it is the source row passed to _bl.Copy.
        /// </summary>
        private long _originalId;

        private IContainer components;
        private UCButtonsPanel ucButtonsPanel;
        private ralraRexLabel ralraRexLabel3;
        private SmartText smartDescr;
        private ralraRexLabel ralraRexLabel4;
        private SmartText smartName;

        #endregion
        #region Constructors

        public AdpriceScaleTypeForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public void Initialize(long rowid, EEditMode editMode)
        {
            _bl = (PRICING_ADPRICE_SCALE_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_ADPRICE_SCALE_TYPE_BL));
            _originalId = rowid;
            _editMode = editMode;
            // New mode returns before SmartManager.Load, so the controls keep their designer
            // values (empty strings).
            if (editMode == EEditMode.New)
            {
                _editItem = new PRICING_ADPRICE_SCALE_TYPE();
                return;
            }

            _editItem = (PRICING_ADPRICE_SCALE_TYPE)_bl.GetObject(new ParamSet("ID_PRICING_ADPRICE_SCALE_TYPE", rowid));
            // The copy gets a fresh global Guid and does not keep the source row's value.
            if (editMode == EEditMode.Copy)
                _editItem.ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL = Guid.NewGuid();

            SmartManager.Load(this, _editItem);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the name is required. It returns false after showing the message and focusing the
        /// offending control, which stops the save.
        /// </summary>
        private bool CheckValues()
        {
            StringBuilder sb = new StringBuilder();
            Control errCtrl = null;
            if (string.IsNullOrEmpty(smartName.Value))
            {
                sb.Insert(0, "Поле не заполнено: \"Наименование\"\r\n");
                errCtrl = smartName;
            }

            if (sb.Length > 0)
            {
                MessageBox.Show(sb.ToString(), "Ошибка заполнения полей", MessageBoxButtons.OK, MessageBoxIcon.Error);
                errCtrl.Focus();
                return false;
            }
            return true;
        }


        #endregion

        #region Private Methods (Events)

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            if (!CheckValues())
                return;
            // Control values must be written into _editItem before Insert or Update sends it.
            SmartManager.Save(this, _editItem);
            if (_editMode == EEditMode.New || _editMode == EEditMode.Copy)
            {
                _bl.Insert(_editItem);
                // Called after Insert, with the ID that _editItem holds at that point.
                if (_editMode == EEditMode.Copy)
                    _bl.Copy(_originalId, _editItem.ID_PRICING_ADPRICE_SCALE_TYPE);
            }
            else
                _bl.Update(_editItem);
            // Set only after the write calls return, so the caller sees OK only when saving
            // completes.
            DialogResult = DialogResult.OK;
            Close();;
        }
        #endregion

        #region Designer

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
            components = new Container();
            ucButtonsPanel = new UCButtonsPanel();
            ralraRexLabel3 = new ralraRexLabel(components);
            smartDescr = new SmartText();
            ralraRexLabel4 = new ralraRexLabel(components);
            smartName = new SmartText();
            ((ISupportInitialize)smartDescr.Properties).BeginInit();
            ((ISupportInitialize)smartName.Properties).BeginInit();
            SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ucButtonsPanel.Location = new Point(12, 94);
            ucButtonsPanel.Name = "ucButtonsPanel";
            ucButtonsPanel.Size = new Size(184, 31);
            ucButtonsPanel.TabIndex = 2;
            ucButtonsPanel.TextButton1 = "&Сохранить";
            ucButtonsPanel.TextButton2 = "&Отменить";
            ucButtonsPanel.ButtonOkClick += new EventHandler(ucButtonsPanel_ButtonOkClick);
            // 
            // ralraRexLabel3
            // 
            ralraRexLabel3.AutoSize = true;
            ralraRexLabel3.Location = new Point(9, 41);
            ralraRexLabel3.Name = "ralraRexLabel3";
            ralraRexLabel3.Size = new Size(60, 13);
            ralraRexLabel3.TabIndex = 62;
            ralraRexLabel3.Text = "Описание:";
            // 
            // smartDescr
            // 
            smartDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            smartDescr.DataMember = "DESCRIPTION";
            smartDescr.FIELD = SmartText.TextFormat.None;
            smartDescr.Location = new Point(121, 41);
            smartDescr.Mask = "";
            smartDescr.Name = "smartDescr";
            smartDescr.Properties.AppearanceDisabled.ForeColor = Color.Black;
            smartDescr.Properties.AppearanceDisabled.Options.UseForeColor = true;
            smartDescr.ReadOnly = false;
            smartDescr.Size = new Size(213, 20);
            smartDescr.TabIndex = 1;
            smartDescr.Value = "";
            // 
            // ralraRexLabel4
            // 
            ralraRexLabel4.AutoSize = true;
            ralraRexLabel4.Location = new Point(9, 12);
            ralraRexLabel4.Name = "ralraRexLabel4";
            ralraRexLabel4.Size = new Size(86, 13);
            ralraRexLabel4.TabIndex = 60;
            ralraRexLabel4.Text = "Наименование:";
            // 
            // smartName
            // 
            smartName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            smartName.DataMember = "NAME";
            smartName.FIELD = SmartText.TextFormat.None;
            smartName.Location = new Point(121, 12);
            smartName.Mask = "";
            smartName.Name = "smartName";
            smartName.Properties.AppearanceDisabled.ForeColor = Color.Black;
            smartName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            smartName.ReadOnly = false;
            smartName.Size = new Size(213, 20);
            smartName.TabIndex = 0;
            smartName.Value = "";
            // 
            // AdpriceScaleTypeForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(356, 137);
            Controls.Add(ralraRexLabel3);
            Controls.Add(smartDescr);
            Controls.Add(ralraRexLabel4);
            Controls.Add(smartName);
            Controls.Add(ucButtonsPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "AdpriceScaleTypeForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Вид шкалы наценок";
            ((ISupportInitialize)smartDescr.Properties).EndInit();
            ((ISupportInitialize)smartName.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
