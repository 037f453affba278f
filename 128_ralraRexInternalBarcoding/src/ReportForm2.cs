/*
 * Fills an Excel report for barcode printing. Execute first runs the base ReportExcel step with
 * the template and result paths, then reopens the result workbook. It walks the rows of
 * DATA_TO_SHEET and fills cells for each marked row according to its field type, then saves the
 * workbook back to the same path. Progress text on the parent form is updated for each row kind
 * and cleared at the end.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;


namespace ralraRex.InternalBarcoding
{
    public class ReportForm2 : ReportExcel
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rows here drive Execute, so fill this table before calling it. Each row needs string
        /// columns at positions 0 and 1, a string MARKER and a TYPE castable to
        /// ReportExcel.TypeOfField.
        /// </summary>
        public BarcodeDataToSheet DATA_TO_SHEET = new BarcodeDataToSheet();

        public ReportForm2(string templateFileFullName, DataTable dataTable) : base(templateFileFullName, dataTable)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }
        
        public override void Execute(string designerFile, string resultFile, FrmBarcodePrint parentForm)
        {
            parentForm.SetProcessText("Выполняется:", "формирование файла Excel по шаблону");
            base.Execute(designerFile, resultFile, parentForm);
            // Reopened from resultFile after base.Execute has been given the same path, so the
            // fills below act on that file.
            resultWorkbook.Open(resultFile);
            foreach (DataRow rw in DATA_TO_SHEET.DataToSheet.Rows)
                if (!string.IsNullOrEmpty((string)rw["MARKER"]))
                    switch ((ReportExcel.TypeOfField)rw["TYPE"])
                    {
                        case ReportExcel.TypeOfField.str:
                            parentForm.SetProcessText("Выполняется:", "заполнение текстовых ячеек");
                            FillCells((string)rw[0], (string)rw[1], 0, ReportExcel.TypeOfField.str, null);
                            break;
                        case ReportExcel.TypeOfField.num:
                            parentForm.SetProcessText("Выполняется:", "заполнение числовых ячеек");
                            FillCells((string)rw[0], (string)rw[1], 40, ReportExcel.TypeOfField.num, "#,##0,00");
                            break;
                        case ReportExcel.TypeOfField.num2:
                            parentForm.SetProcessText("Выполняется:", "заполнение числовых ячеек");
                            FillCells((string)rw[0], (string)rw[1], 40, ReportExcel.TypeOfField.num2, "#,##0,00");
                            break;
                        case ReportExcel.TypeOfField.stream:
                            parentForm.SetProcessText("Выполняется:", "заполнение графических ячеек");
                            FillCells((string)rw[0], (string)rw[1], 0, ReportExcel.TypeOfField.stream, null);
                            break;
                        case ReportExcel.TypeOfField.date:
                            parentForm.SetProcessText("Выполняется:", "заполнение ячеек c датами");
                            // Date rows use only column 1, unlike the other cases, which pass both
                            // columns.
                            FillDates((string)rw[1]);
                            break;
                    }
            // Saved to the same path it was opened from, replacing that file.
            resultWorkbook.Save(resultFile);
            // Empty strings clear the status shown on the parent form.
            parentForm.SetProcessText(string.Empty, string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 216);
            this.Name = "ReportForm2";
            this.Text = "Отчет в Excel формате";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
