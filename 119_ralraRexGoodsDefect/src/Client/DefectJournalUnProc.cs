/*
 * Grid action whose Execute does no work; it is enabled only when a row is selected and its
 * DOCUMENT_STATE column equals PROC.
 */
using System.Text;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.GoodsDefect.Client
{
    public class DefectJournalUnProc : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            //Do Nothing
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null)&&(Utils.GetString(row, "DOCUMENT_STATE") == "PROC");
        }

        #endregion
    }
}
