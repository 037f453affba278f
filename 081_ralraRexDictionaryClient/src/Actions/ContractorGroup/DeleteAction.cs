/*
 * Deletes a contractor group row through the shared dictionary delete action, gated by the group
 * business logic's deletion check.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    class DeleteAction : DictionaryDeleteAction
    {
        public DeleteAction()
            : base(new ContractorGroupDictionaryConfiguration())
        {

        }

        public override void Execute(IGridController gridController, DataRow row)
        {
           CONTRACTOR_GROUP_BL bl = BLProvider.Instance.GetBL<CONTRACTOR_GROUP_BL>();
            // The callback shows each message in an OK/Cancel box and answers true only for OK; a
            // false check skips deletion.
            if (bl.CanDelete(Utils.GetLong(row, "ID_CONTRACTOR_GROUP"), true, msg=>MessageBox.Show(msg, "Подтверждение", MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                
                base.Execute(gridController, row);
            }
        }
    }
}
