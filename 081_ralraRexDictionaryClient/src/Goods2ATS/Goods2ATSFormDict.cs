/*
 * Edit form for a link between a goods item and an ATS classifier entry, adding one select-edit
 * field to Goods2ATSBaseForm. Item2Controls copies the edited item's classifier name and id into
 * the field, Controls2Item copies them back, and ValidateControls refuses the form while no
 * classifier is chosen. The select and clear buttons write the edited item directly and then reset
 * the field from it, marking the form changed only when the base form's flag allows it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using ralraRex.Common;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Logger = ralraRex.Common.Logger;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;

namespace ralraRex.Dictionary.Client.Goods2ATS
{
    /// <summary>
    /// Форма ввода/редактирования связки Номенклатура - АТС
    /// </summary>
    public class Goods2ATSFormDict : Goods2ATSBaseForm
    {
        private IContainer components;
        private ralraRexSelectEdit seATS;
        private ralraRexLabel lblATS;

        public Goods2ATSFormDict()
            : base()
        {
            InitializeComponent();
        }

        protected override void SetToolTips()
        {
            // The base tooltips are set first; these only add the two buttons of the ATS field.
            base.SetToolTips();

            this.toolTipMain.SetToolTip(this.seATS.SelectButton, "Выбрать элемент классификатора АТС");
            this.toolTipMain.SetToolTip(this.seATS.CloseButton, "Удалить текущий выбор");
        }

        /// <summary>
        /// The base check runs first, and if it fails its message is returned unchanged and the ATS
        /// check is skipped.
        /// </summary>
        protected override bool ValidateControls(out string pMessage)
        {
            //Проверка базового класса
            if (!base.ValidateControls(out pMessage))
                return false;

            //Проверка на непустое значение АТС
            if (seATS.ValueId == 0)
            {
                // Focus is moved only when the field can take it, so the user lands on the missing
                // value.
                if (seATS.CanFocus)
                    seATS.Focus();
                pMessage = "Не выбран элемент классификатора АТС.";
                return false;
            }
            return true;
        }

        protected override void Item2Controls()
        {
            base.Item2Controls();

            //АТХ
            seATS.Value = EditedItem.AtsClassifierName;
            seATS.ValueId = EditedItem.IdAtsClassifier;
        }

        protected override void Controls2Item()
        {
            base.Controls2Item();

            //АТС
            EditedItem.IdAtsClassifier = seATS.ValueId.GetLong();
            EditedItem.AtsClassifierName = seATS.Value;
        }

        private void seATS_CloseButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing an empty selection does nothing, so it never sets the change flag.
                if (EditedItem != null && EditedItem.IdAtsClassifier != 0)
                {
                    EditedItem.AtsClassifierName = string.Empty;
                    EditedItem.AtsClassifierCode = string.Empty;
                    EditedItem.IdAtsClassifier = 0L;
                    seATS.Value = string.Empty;
                    seATS.ValueId = 0L;
                    // The change flag is raised only when the base form permits it, here and in
                    // the select handler.
                    if (mIsCanChangeSysFlags)
                        mHasChanges = true;
                }
            }
            catch (Exception E)
            {
                // Errors are shown to the user in a dialog instead of leaving the event handler.
                Logger.ShowDialog(E);
            }
        }

        private void seATS_SelectButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                // The selector is disposed when the block ends, after its result has been read.
                using (var lAtsSelector = new ATSClassifierSelectWrapper())
                {
                    // The current id is passed in as the selector's starting value.
                    lAtsSelector.IdAtsClassifier = this.seATS.ValueId;

                    // Only a confirmed choice counts here. Any other result, or a null
                    // classifier, leaves the item untouched.
                    if (lAtsSelector.Show() == EChooseResult.OK)
                    {
                        var lData = lAtsSelector.AtsClassifier;
                        if (lData != null)
                        {
                            // The flag depends only on the id: if the item holds id 5 and 5 is
                            // picked again, nothing is marked changed, yet name and code are still
                            // overwritten from the selector.
                            if (lData.IdAtsClassifier != EditedItem.IdAtsClassifier)
                                if (mIsCanChangeSysFlags)
                                    mHasChanges = true;

                            EditedItem.IdAtsClassifier = lData.IdAtsClassifier;
                            EditedItem.AtsClassifierName = lData.Name;
                            EditedItem.AtsClassifierCode = lData.Mnemocode;

                            //Для того чтобы LookUp подхватил все изменения - перепривязываем значение свойствам Client Value и Client ValueId
                            seATS.Value = EditedItem.AtsClassifierName;
                            seATS.ValueId = EditedItem.IdAtsClassifier;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Logger.ShowDialog(E);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.seATS = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.lblATS = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.SuspendLayout();
            // 
            // seGoods
            // 
            this.seGoods.Size = new System.Drawing.Size(436, 20);
            this.toolTipMain.SetToolTip(this.seGoods, "Номенклатура (обязательно для заполнения)");
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(0, 89);
            this.panelButtons.Size = new System.Drawing.Size(554, 36);
            this.panelButtons.TabIndex = 4;
            // 
            // seATS
            // 
            this.seATS.BackColor = System.Drawing.SystemColors.Window;
            this.seATS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seATS.CloseButtonShortcut = System.Windows.Forms.Keys.Delete;
            this.seATS.DataMember = "ATS_CLASSIFIER_NAME";
            this.seATS.DataMemberId = "ID_ATS_CLASSIFIER";
            this.seATS.EnterMoveNextControl = true;
            this.seATS.Location = new System.Drawing.Point(102, 32);
            this.seATS.Name = "seATS";
            this.seATS.NumericOnly = true;
            this.seATS.SelectButtonShortcut = System.Windows.Forms.Keys.Space;
            this.seATS.Size = new System.Drawing.Size(436, 20);
            this.seATS.TabIndex = 3;
            this.toolTipMain.SetToolTip(this.seATS, "Элемент АТХ связанный с номенклатурой");
            this.seATS.Value = "";
            this.seATS.ValueId = 0L;
            this.seATS.ValueRequired = true;
            this.seATS.SelectButtonClick += new System.EventHandler(this.seATS_SelectButtonClick);
            this.seATS.CloseButtonClick += new System.EventHandler(this.seATS_CloseButtonClick);
            // 
            // lblATS
            // 
            this.lblATS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblATS.Location = new System.Drawing.Point(12, 30);
            this.lblATS.Name = "lblATS";
            this.lblATS.Size = new System.Drawing.Size(85, 20);
            this.lblATS.TabIndex = 2;
            this.lblATS.Text = "АТХ:";
            this.lblATS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Goods2ATSFormDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 125);
            this.Controls.Add(this.seATS);
            this.Controls.Add(this.lblATS);
            this.Name = "Goods2ATSFormDict";
            this.Text = "Номенклатура - АТХ";
            this.Controls.SetChildIndex(this.lblGoods, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.seGoods, 0);
            this.Controls.SetChildIndex(this.lblATS, 0);
            this.Controls.SetChildIndex(this.seATS, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
