/*
 * Grid action that opens a cheque for editing by wrapping the grid and row in a DataRowItem and
 * passing it to a ChequeController in Edit mode; it is enabled whenever a row is passed.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.Client.Core
{
    public class ChequeEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Cheque.Client.ChequeController chequeEdit = new Cheque.Client.ChequeController(gridController);

            chequeEdit.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
        #endregion
    }
}
