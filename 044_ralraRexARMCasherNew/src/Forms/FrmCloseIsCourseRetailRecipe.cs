/*
 * Dialog that shows a recipe's patient, number, total released and earlier sales, and returns OK
 * or Cancel through DialogResult. The constructor builds the controls and then fills them through
 * SetRecipeInfo, which can be called again later to refresh the text. Each button has its own
 * DialogResult set in the designer code. Cancel is also the form's CancelButton, so Esc closes the
 * form with Cancel.
 */
using ralraRex.SyvoVex.Interfaces.Interfaces;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    public class FrmCloseIsCourseRetailRecipe : BaseFocusedForm
    {
        #region Дизайнер

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private Button btnCloseRecipe;
        private Button btnCancel;
        private Label lFioPatientName;
        private RichTextBox rtbSalesBefore;
        private Label lSalesBefore;
        private Label lTotalSalesBefore;
        private TableLayoutPanel tlp;
        private Label lRecipeNumber;
        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCloseRecipe = new System.Windows.Forms.Button();
            this.lFioPatientName = new System.Windows.Forms.Label();
            this.rtbSalesBefore = new System.Windows.Forms.RichTextBox();
            this.lSalesBefore = new System.Windows.Forms.Label();
            this.lTotalSalesBefore = new System.Windows.Forms.Label();
            this.tlp = new System.Windows.Forms.TableLayoutPanel();
            this.lRecipeNumber = new System.Windows.Forms.Label();
            this.tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Location = new System.Drawing.Point(597, 316);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(175, 37);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Отменить (Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnCloseRecipe
            // 
            this.btnCloseRecipe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloseRecipe.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCloseRecipe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCloseRecipe.Location = new System.Drawing.Point(12, 316);
            this.btnCloseRecipe.Name = "btnCloseRecipe";
            this.btnCloseRecipe.Size = new System.Drawing.Size(175, 37);
            this.btnCloseRecipe.TabIndex = 0;
            this.btnCloseRecipe.TabStop = false;
            this.btnCloseRecipe.Text = "Закрыть курсовой рецепт";
            this.btnCloseRecipe.UseVisualStyleBackColor = true;
            // 
            // lFioPatientName
            // 
            this.lFioPatientName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lFioPatientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lFioPatientName.Location = new System.Drawing.Point(3, 0);
            this.lFioPatientName.Name = "lFioPatientName";
            this.lFioPatientName.Size = new System.Drawing.Size(754, 20);
            this.lFioPatientName.TabIndex = 0;
            this.lFioPatientName.Text = "Пациент: ";
            this.lFioPatientName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rtbSalesBefore
            // 
            this.rtbSalesBefore.BackColor = System.Drawing.Color.White;
            this.rtbSalesBefore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbSalesBefore.Location = new System.Drawing.Point(3, 83);
            this.rtbSalesBefore.Name = "rtbSalesBefore";
            this.rtbSalesBefore.ReadOnly = true;
            this.rtbSalesBefore.Size = new System.Drawing.Size(754, 212);
            this.rtbSalesBefore.TabIndex = 4;
            this.rtbSalesBefore.TabStop = false;
            this.rtbSalesBefore.Text = "";
            // 
            // lSalesBefore
            // 
            this.lSalesBefore.AutoSize = true;
            this.lSalesBefore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSalesBefore.Location = new System.Drawing.Point(3, 60);
            this.lSalesBefore.Name = "lSalesBefore";
            this.lSalesBefore.Size = new System.Drawing.Size(754, 20);
            this.lSalesBefore.TabIndex = 3;
            this.lSalesBefore.Text = "Отпущено ранее по рецепту";
            this.lSalesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lTotalSalesBefore
            // 
            this.lTotalSalesBefore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lTotalSalesBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lTotalSalesBefore.Location = new System.Drawing.Point(3, 40);
            this.lTotalSalesBefore.Name = "lTotalSalesBefore";
            this.lTotalSalesBefore.Size = new System.Drawing.Size(754, 20);
            this.lTotalSalesBefore.TabIndex = 2;
            this.lTotalSalesBefore.Text = "Всего отпущено: ";
            this.lTotalSalesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlp
            // 
            this.tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlp.ColumnCount = 1;
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp.Controls.Add(this.lRecipeNumber, 0, 1);
            this.tlp.Controls.Add(this.rtbSalesBefore, 0, 4);
            this.tlp.Controls.Add(this.lFioPatientName, 0, 0);
            this.tlp.Controls.Add(this.lTotalSalesBefore, 0, 2);
            this.tlp.Controls.Add(this.lSalesBefore, 0, 3);
            this.tlp.Location = new System.Drawing.Point(12, 12);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 5;
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.Size = new System.Drawing.Size(760, 298);
            this.tlp.TabIndex = 7;
            // 
            // lRecipeNumber
            // 
            this.lRecipeNumber.AutoSize = true;
            this.lRecipeNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lRecipeNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lRecipeNumber.Location = new System.Drawing.Point(3, 20);
            this.lRecipeNumber.Name = "lRecipeNumber";
            this.lRecipeNumber.Size = new System.Drawing.Size(754, 20);
            this.lRecipeNumber.TabIndex = 1;
            this.lRecipeNumber.Text = "Рецепт: ";
            this.lRecipeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmCloseIsCourseRetailRecipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 365);
            this.Controls.Add(this.tlp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCloseRecipe);
            this.Name = "FrmCloseIsCourseRetailRecipe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Закрытие курсового рецепта";
            this.Controls.SetChildIndex(this.btnCloseRecipe, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.tlp, 0);
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Консруктор

        /// <summary>
        /// Passing null makes every field show its fallback text.
        /// </summary>
        public FrmCloseIsCourseRetailRecipe() : this(null)
        {

        }

        public FrmCloseIsCourseRetailRecipe(IERecipe recipe)
        {
            InitializeComponent();
            // This call must come after InitializeComponent, because it writes to labels created
            // there.
            SetRecipeInfo(recipe);
        }

        #region Публичные методы

        /// <summary>
        /// Отображение информации в форме
        /// </summary>
        /// <param name="recipe">Рецепт</param>
        public void SetRecipeInfo(IERecipe recipe)
        {
            // These are the fallbacks kept when the recipe is null or a field is blank.
            string fioPatient = "Неизвестный";
            string recipeNumber = "Неизвестный";
            string totalSalesBefore = string.Empty;
            string salesBefore = string.Empty;

            if (recipe != null)
            {
                // The number is shown as it is. A null or empty number leaves just the "Рецепт: "
                // prefix, because interpolation turns null into an empty string.
                recipeNumber = recipe.SeriaNumber;
                // ФИО пациента + Возраст, если заполнено
                var fio = recipe.FioPatientName;
                // The age is appended only when a name is present. For example, name "A" and age
                // "45" give "A (45)", while a blank name keeps the fallback and drops the age.
                if (!string.IsNullOrWhiteSpace(fio))
                {
                    fioPatient = fio;
                    string age = recipe.PatientAgeView;
                    if (!string.IsNullOrWhiteSpace(age))
                        fioPatient += " (" + age + ")";
                }

                totalSalesBefore = recipe.TotalSalesBefore;

                var recipeItems = recipe.Items;
                // Only the first item's earlier sales are shown, and only if that item is
                // Released. Otherwise the box stays empty.
                if (recipeItems != null && recipeItems.Any())
                {
                    var item = recipeItems.First();
                    if (item.Released)
                        salesBefore = item.SalesBefore;
                }
            }

            // Each prefix is rebuilt from scratch, so a repeated call replaces the old text
            // instead of appending to it.
            lFioPatientName.Text = $@"Пациент: {fioPatient}";
            lRecipeNumber.Text = $@"Рецепт: {recipeNumber}";
            lTotalSalesBefore.Text = $@"Всего отпущено: {totalSalesBefore}";
            rtbSalesBefore.Text = salesBefore;
        }

        #endregion

        #region Обработчик событий

        /// <summary>
        /// Обработчик события нажатия кнопки "Отменить"
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return this value.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Обработчик события нажатия кнопки "Закрыть рецепт"
        /// </summary>
        private void btnCloseRecipe_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #endregion
    }
}
