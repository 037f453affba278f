/*
 * Grid actions for enterprise branches. Edit and Add open EnterpriseBranchForm modally in the
 * matching mode, and the form itself saves and refreshes the grid. Delete loads the current
 * record, asks for confirmation by contractor name, deletes it through the business object, then
 * removes the row from the grid.
 */
using System.Data;

using ralraRex.Client.Core;
using ralraRex.Server.Core;

using ralraRex.MetaData.Core;

namespace ralraRex.Client.EnterpriseBranch
{
	public class EditAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			EnterpriseBranchForm form = new EnterpriseBranchForm();

			form.InitForm(gridController, EEditMode.EDIT);
			form.ShowDialog();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}

	public class AddAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			EnterpriseBranchForm form = new EnterpriseBranchForm();

			form.InitForm(gridController, EEditMode.ADD);
			form.ShowDialog();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}

    public class DeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The id comes from the grid controller's current row, not from the row argument; if
            // no record loads, the action ends without asking.
            long enterpriseBranchId = gridController.RowId();
            ENTERPRISE_BRANCH_BL enterpriseBranched_BL = new ENTERPRISE_BRANCH_BL();
            ENTERPRISE_BRANCH enterpriseBranch = enterpriseBranched_BL.Load(enterpriseBranchId);

            if (enterpriseBranch == null) return;

            if (Logger.Ask("Удалить " + enterpriseBranch.CONTRACTOR_NAME) == System.Windows.Forms.DialogResult.Yes)
            {
                enterpriseBranched_BL.Delete(enterpriseBranchId);
                gridController.DeleteRow(enterpriseBranchId);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Rows marked IS_SELF cannot be deleted, while Edit and Add report themselves as
            // enabled for every row.
            bool isSelf = Utils.GetBool(row, "IS_SELF");
            return !isSelf;
        }
    }

}
