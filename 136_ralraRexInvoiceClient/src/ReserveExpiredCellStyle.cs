/*
 * Paints a RESERV_BEFORE cell red with white text when its date is earlier than the current local
 * time. Null values and other fields keep the default style.
 */
namespace ralraRex.Invoice.Client {
    using System;
    using System.Data;
    using System.Drawing;
    using ralraRex.MetaData.Core;

    public class ReserveExpiredCellStyle : ICellStyle {
        public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e) {
            if (fieldName == "RESERV_BEFORE" && !row.IsNull(fieldName)) {
                var date = (DateTime)row[fieldName];
                if (date < DateTime.Now) {
                    e.BackColor = Color.Red;
                    e.ForeColor = Color.White;
                }
            }
        }
    }
}
