/*
 * Collects the selected grid rows that qualify, shows a modal shipment-date dialog for them, and
 * reloads the whole grid when the dialog returns OK. A row qualifies only when its STATE is "PROC"
 * and its DATE_SHIPMENT reads as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InvoiceOut
{
  public class InvoiceOutDateShipmentUpdate : IPluginGridAction
  {
    /// <summary>
    /// Выполнение
    /// </summary>
    /// <param name="gridController">Контроллер грида</param>
    /// <param name="row">Строка данных</param>
    public void Execute(IGridController gridController, DataRow row)
    {
      _gridController = (GridController)gridController;
      var docList = new List<DataRowItem>();
      
      // The row argument is not used; every selected row is filtered through IsEnabled instead.
      foreach(DataRow r in gridController.SelectedRows())
      {
        if(IsEnabled(gridController, r))
        {
          docList.Add(new DataRowItem(gridController, r));
        }
      }

      // When no selected row qualifies, nothing is shown and the grid is not refreshed.
      if(docList.Count == 0)
        return;

      using (var updateForm = new DateShipmentForm(docList))
      {
        updateForm.ShowDialog();
        if (updateForm.DialogResult == DialogResult.OK)
          gridController.RefreshData();
      }
    }

    /// <summary>
    /// Доступность
    /// </summary>
    /// <param name="gridController">Контроллер грида</param>
    /// <param name="row">Строка данных</param>
    /// <returns>Result</returns>
    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      string state = Utils.GetString(row, "STATE");
      var dateShipment = Utils.GetDate(row, "DATE_SHIPMENT");
      return row != null && state == "PROC" && dateShipment == DateTime.MinValue;
    }

    private GridController _gridController;
  }
}
