/*
 * A DataGridView that paints each row's 1-based number into its row header after the row is drawn.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.Client {
    /// <summary>
    /// Грид с номерами строк
    /// </summary>
    public class NumbericDataGridView : DataGridView {
        /// <summary>
        /// конструктор
        /// </summary>
        public NumbericDataGridView() {
            // Numbers are drawn in RowPostPaint, so no cell value is needed and the numbers follow
            // the displayed row order.
            this.RowPostPaint += NumbericDataGridView_RowPostPaint;
        }

        /// <summary>
        /// печать
        /// </summary>
        void NumbericDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {
            // With row headers hidden there is nowhere to show the number, so painting is skipped.
            if (!this.RowHeadersVisible)
                return;
            // The brush takes the row-header text colour and is disposed after each row is drawn.
            using (SolidBrush b = new SolidBrush(((NumbericDataGridView)sender).RowHeadersDefaultCellStyle.ForeColor)) {
                // Row index 0 is drawn as 1 and index 4 as 5, formatted with the current UI
                // culture in the row font, 20 pixels right of and 4 pixels below the row's
                // top-left corner.
                e.Graphics.DrawString(
                    (e.RowIndex + 1).ToString(System.Globalization.
                                                        CultureInfo.CurrentUICulture),
                    e.InheritedRowStyle.Font, b, e.RowBounds.Location.X + 20,
                    e.RowBounds.Location.Y + 4);
            }
        }
        /// <summary>
        /// устанавливает кол-во строк в номерах
        /// </summary>

        private void SetRowCount() {
            int i = 1;
            foreach (DataGridViewRow row in this.Rows) {
                row.Cells[0].Value = i.ToString();
                i++;
            }
        }
        /// <summary>
        /// Обработка проверки на удаление строки
        /// </summary>
        void NumbericDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
            SetRowCount();
        }
        /// <summary>
        /// обработка добавления строки
        /// </summary>
        void NumbericDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            SetRowCount();
        }


    }
}
