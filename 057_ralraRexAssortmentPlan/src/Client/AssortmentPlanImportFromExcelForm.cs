/*
 * Lets the user choose or type the path of an .xls file, loads its rows through the importer,
 * enriches them with AssortmentPlanImportFromExcel_BL.LoadAdditionalInfo and shows them in the
 * grid. Rows are colored by whether both contractor and goods ids were resolved. On save, after
 * confirmation, ASSORTMENT_PLAN_BL.Clear is called and then Save with only the valid rows. The
 * shared state is m_AssortmentPlanList, which each load replaces and which save reads. Errors from
 * every handler are shown in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Server;

namespace ralraRex.AssortmentPlan.Client {
    public partial class AssortmentPlanImportFromExcelForm : Form {
        #region Fields
        private readonly AssortmentPlanImportFromExcelImporter m_Importer = new AssortmentPlanImportFromExcelImporter();
        /// <summary>
        /// Starts empty, so saving before any load reports that there is no data.
        /// </summary>
        private List<ASSORTMENT_PLAN> m_AssortmentPlanList = new List<ASSORTMENT_PLAN>();
        #endregion
        public AssortmentPlanImportFromExcelForm() {
            InitializeComponent();
            // The handler runs for each cell, so every cell of a row gets that row's color.
            grdItems.DataGridView.CellFormatting += OnCellFormatting;
            grdItems.DataGridView.DataSource = m_AssortmentPlanList;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // Header cells arrive with RowIndex -1 and must be skipped before indexing Rows.
            if (e.RowIndex < 0 || e.RowIndex >= grdItems.DataGridView.RowCount) {
                return;
            }
            var curRecord = (ASSORTMENT_PLAN)grdItems.DataGridView.Rows[e.RowIndex].DataBoundItem;
            if (curRecord == null) {
                return;
            }
            // A row is valid only when both ids are positive, the same rule btnSaveToDb_Click uses
            // as a filter. With ID_CONTRACTOR 0 and ID_GOODS 5, ErrorText holds only the
            // contractor message. When both are 0 or less, the two messages are joined by a
            // newline.
            if (curRecord.ID_CONTRACTOR <= 0 || curRecord.ID_GOODS <= 0) {
                var locErrCon = curRecord.ID_CONTRACTOR <= 0 ? "Id контрагента не определен" : String.Empty;
                var locErrGoods = curRecord.ID_GOODS <= 0 ? "Id товара не определен" : String.Empty;
                var locErrEdge = (curRecord.ID_CONTRACTOR <= 0 && curRecord.ID_GOODS <= 0) ? "\n" : String.Empty;
                e.CellStyle.ForeColor = Color.Red;
                e.CellStyle.SelectionBackColor = Color.Red;
                grdItems.DataGridView.Rows[e.RowIndex].ErrorText = locErrCon + locErrEdge + locErrGoods;
            } else {
                e.CellStyle.ForeColor = Color.Green;
                e.CellStyle.SelectionBackColor = Color.Green;
                grdItems.DataGridView.Rows[e.RowIndex].ErrorText = "";
            }
  
        }

        private Boolean VisualGetFile(string locInitialDirectory, out string locFileName) {
            // An empty text box falls back to C:\. Otherwise the path is made absolute; an invalid
            // path throws here and is caught by btnGetFileName_Click.
            locInitialDirectory = String.IsNullOrEmpty(locInitialDirectory) ? @"C:\" : System.IO.Path.GetFullPath(locInitialDirectory);
            locFileName = null;
            using (var locFrm = new OpenFileDialog()) {
                locFrm.InitialDirectory = locInitialDirectory;
                locFrm.Filter = @"Файлы Excel (.xls)|*.xls";
                // On cancel the method returns false and the out value stays null.
                if (locFrm.ShowDialog() != DialogResult.OK) {
                    return false;
                }
                locFileName = locFrm.FileName;
                return true;
            }
        }

        private void LoadFromFile(string locFileName) {
            // Throwing leaves the current list and grid unchanged; each caller catches the error
            // and shows its message.
            if (!File.Exists(locFileName)) {
                throw new Exception(String.Format("Файл: {0} не найден.", locFileName));
            }
            var locBl = new AssortmentPlanImportFromExcel_BL();
            
            var locItems = m_Importer.LoadFromExcel(locFileName);
            m_AssortmentPlanList = locBl.LoadAdditionalInfo(locItems);
            // Rebinding is required because the field now refers to a new list object.
            grdItems.DataGridView.DataSource = m_AssortmentPlanList;
        }

        private void btnGetFileName_Click(object sender, EventArgs e) {
            try {
                string locFileName;
                if (!VisualGetFile(tbFileName.Text, out locFileName)) {
                    return;
                }
                // The path is written before loading, so after a failed load the user can edit it
                // and retry with Enter.
                tbFileName.Text = locFileName;
                LoadFromFile(locFileName);
            } catch (Exception locEx) {
                MessageBox.Show(locEx.Message, @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSaveToDb_Click(object sender, EventArgs e) {
            try {
                var locRecCount = m_AssortmentPlanList.Count;
                if (locRecCount <= 0) {
                    throw new Exception("Данных для сохранения в БД нет");
                }
                Cursor = Cursors.WaitCursor;
                var locBl = new ASSORTMENT_PLAN_BL();
                // FindAll returns a new list. Invalid rows stay in the grid but are never passed
                // to Save.
                var locValidRec = m_AssortmentPlanList.FindAll(t => t.ID_GOODS > 0 && t.ID_CONTRACTOR > 0);
                if (locValidRec.Count == 0) {
                    throw new Exception("Нет записей валидных для сохранения в Ассортиментном плане");
                }
                var locText = String.Format("Из Excel было загружено записей: {0}\nВалидных записей для сохранения в БД: {1}\n\nВыполнить замену текущий записей АП валидными данными из Excel?", m_AssortmentPlanList.Count, locValidRec.Count);
                var locAnswer = MessageBox.Show(locText, @"Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (locAnswer != DialogResult.Yes) {
                    return;
                }
                // Clear runs before Save. If Save throws, the error is shown, DialogResult is not
                // set and the form stays open.
                locBl.Clear();
                locBl.Save(locValidRec);
                var locSt = String.Format("Сохранено записей: {0}", locValidRec.Count);
                MessageBox.Show(locSt, @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult closes the modal form with OK.
                DialogResult = DialogResult.OK;
            } catch (Exception locEx) {
                MessageBox.Show(locEx.Message, @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }finally {
                // Runs on every path, including the early return when the user answers No.
                Cursor = Cursors.Default;
            }
        }

        private void tbFileName_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != (char)Keys.Enter) {
                return;
            }
            // Marking the key handled stops the text box from processing the Enter character
            // itself.
            e.Handled = true;
            try {
                var locFileName = tbFileName.Text;
                LoadFromFile(locFileName);
            } catch (Exception locEx) {
                MessageBox.Show(locEx.Message, @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
