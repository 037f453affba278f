/*
 * Collects one shipment date for a list of documents and, on OK, writes it to each of them through
 * INVOICE_OUT_BL before closing with DialogResult.OK; Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.InvoiceOut
{
  /// <summary>
  /// Ввод даты отгрузки для выбранных проведённых накладных.
  /// </summary>
  public class DateShipmentForm : Form
  {
    private readonly List<DataRowItem> _docList;
    private readonly DateTimePicker dtpDateShipment;

    public DateShipmentForm(List<DataRowItem> docList)
    {
      _docList = docList;
      Text = string.Format("Дата отгрузки (документов: {0})", docList.Count);
      Width = 300;
      Height = 130;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;

      dtpDateShipment = new DateTimePicker { Left = 10, Top = 10, Width = 260, Value = DateTime.Today };
      var bOk = new Button { Text = "ОК", Left = 100, Top = 50, Width = 80 };
      bOk.Click += bOk_Click;
      var bCancel = new Button { Text = "Отмена", Left = 190, Top = 50, Width = 80, DialogResult = DialogResult.Cancel };
      Controls.AddRange(new Control[] { dtpDateShipment, bOk, bCancel });
      AcceptButton = bOk;
      CancelButton = bCancel;
    }

    /// <summary>
    /// The time of day is dropped, so a picker value of 14:30 on some day yields midnight of that
    /// day.
    /// </summary>
    public DateTime DateShipment
    {
      get { return dtpDateShipment.Value.Date; }
    }

    private void bOk_Click(object sender, EventArgs e)
    {
      var bl = new INVOICE_OUT_BL();
      foreach (DataRowItem doc in _docList)
        bl.UpdateDateShipment(doc.Guid, DateShipment);
      // Set only after every document has been updated, so the caller sees OK only when the loop
      // has finished.
      DialogResult = DialogResult.OK;
    }
  }
}
