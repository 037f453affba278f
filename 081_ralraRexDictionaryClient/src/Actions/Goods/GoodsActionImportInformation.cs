/*
 * A grid action that shows the goods reference import form as a modal dialog. It ignores the grid
 * and row it is given and reports itself enabled in every case.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;


namespace ralraRex.Dictionary.Client.Actions.Goods
{
  /// <summary>
  /// Действие открытия окна импорта справочной информации о товарах.
  /// </summary>
  public class GoodsActionImportInformation : IPluginGridAction
  {
    #region Члены IPluginAction

    public void Execute( IGridController gridController, DataRow row )
    {
      Dictionary.Client.GoodsReference.ImportGoodsReferenceForm frm = new ralraRex.Dictionary.Client.GoodsReference.ImportGoodsReferenceForm();
      frm.ShowDialog();
    }

    public bool IsEnabled( IGridController gridController, DataRow row )
    {
      return true;
    }

    #endregion
  }
}
