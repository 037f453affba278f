/*
 * Asks which kind of documents a delivery list should use, and can switch off types passed to the
 * constructor. After the dialog returns OK, the caller reads the choice from GetDocumentsType.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.DeliveryList.Interfaces.Enums;

namespace ralraRex.DeliveryList.Views
{
    public class DeliveryListTypeSelectorForm : Form
    {
        private IContainer components;
        private RadioButton rbEshopOrder;
        private RadioButton rbInterfirmMoving;
        private Button bOk;
        private Button bCancel;

        public DeliveryListTypeSelectorForm(params DeliveryListType[] disabledTypes)
        {
            InitializeComponent();

            // Определяем отключенные переключатели
            if (disabledTypes != null)
            {
                foreach (var type in disabledTypes)
                {
                    // Types other than these two are ignored. Eshop is also unchecked because it
                    // starts checked; InterfirmMoving starts unchecked, so disabling it is enough.
                    switch (type)
                    {
                        case DeliveryListType.InterfirmMoving:
                            rbInterfirmMoving.Enabled = false;
                            break;

                        case DeliveryListType.Eshop:
                            rbEshopOrder.Checked = false;
                            rbEshopOrder.Enabled = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// When no enabled option is checked, for example after Eshop was disabled and the user did
        /// not pick the other option, this throws instead of returning a default.
        /// </summary>
        public DeliveryListType GetDocumentsType()
        {
            if (rbEshopOrder.Checked)
                return DeliveryListType.Eshop;

            if (rbInterfirmMoving.Checked)
                return DeliveryListType.InterfirmMoving;

            throw new Exception("Для продолжения необходимо выбрать доступный тип документов");
        }

        #region Обработчики событий
        /// <summary>
        /// OK is accepted without checking that an option is selected; that check happens only in
        /// GetDocumentsType.
        /// </summary>
        private void bOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        } 
        #endregion

        #region Код конструктора форм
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
            var resources = new ComponentResourceManager(typeof(DeliveryListTypeSelectorForm));
            rbEshopOrder = new RadioButton();
            rbInterfirmMoving = new RadioButton();
            bOk = new Button();
            bCancel = new Button();
            SuspendLayout();
            // 
            // rbEshopOrder
            // 
            rbEshopOrder.AutoSize = true;
            rbEshopOrder.Checked = true;
            rbEshopOrder.Location = new Point(16, 12);
            rbEshopOrder.Name = "rbEshopOrder";
            rbEshopOrder.Size = new Size(165, 17);
            rbEshopOrder.TabIndex = 1;
            rbEshopOrder.TabStop = true;
            rbEshopOrder.Text = "Заказы интернет-магазина";
            rbEshopOrder.UseVisualStyleBackColor = true;
            // 
            // rbInterfirmMoving
            // 
            rbInterfirmMoving.AutoSize = true;
            rbInterfirmMoving.Location = new Point(16, 35);
            rbInterfirmMoving.Name = "rbInterfirmMoving";
            rbInterfirmMoving.Size = new Size(229, 17);
            rbInterfirmMoving.TabIndex = 2;
            rbInterfirmMoving.Text = "Перемещения между подразделениями";
            rbInterfirmMoving.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            bOk.Location = new Point(69, 58);
            bOk.Name = "bOk";
            bOk.Size = new Size(75, 23);
            bOk.TabIndex = 3;
            bOk.Text = "ОК";
            bOk.UseVisualStyleBackColor = true;
            bOk.Click += bOk_Click;
            // 
            // bCancel
            // 
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(150, 58);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 4;
            bCancel.Text = "Отмена";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // DeliveryListTypeSelectorForm
            // 
            AcceptButton = bOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            ClientSize = new Size(296, 90);
            Controls.Add(bCancel);
            Controls.Add(bOk);
            Controls.Add(rbInterfirmMoving);
            Controls.Add(rbEshopOrder);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeliveryListTypeSelectorForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Выбор типа документов";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
