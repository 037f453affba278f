/*
 * Opens the goods edit form for the row, refreshes the grid after OK and reselects the row by an
 * id taken from it.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class GoodsFromLotEditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (GoodsFormDict frm = new GoodsFormDict())
            {
                long idLot = 0;
                // In the STOCK2 plugin the row carries both a lot id and a goods id: the form is
                // pointed at ID_GOODS, and ID_LOT is kept for reselection. In any other plugin
                // only ID_GOODS is read, and it is used for reselection.
                if (gridController.PluginForm.MetaPlugin.Mnemocode == "STOCK2")
                {
                    idLot = row.GetLong("ID_LOT");
                    frm.SetItemID(row.GetLong("ID_GOODS"));
                }
                else
                {
                    idLot = row.GetLong("ID_GOODS");
                }
                frm.InitForm(gridController, ralraRex.Interfaces.EEditMode.Edit);
                frm.ShowDialog((Form)gridController.PluginForm);
                if (frm.DialogResult == DialogResult.OK)
                    gridController.RefreshData();
                // Reselection happens whatever the dialog result was.
                gridController.SelectRowById(idLot);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && SecurityContextEx.Context.TryPermission("898e573a-1c53-40af-9983-20dddeec3692", "", "c1be0a5f-463b-4a46-b6c2-e0e890062d67");
        }
    }
}
