/*
 * Grid toolbar actions for the claim-type dictionary. Refresh, add and edit open forms or reload
 * data; delete and revive call ClaimTypeBl directly; copy and search always report themselves
 * disabled. Rows are identified by gridController.RowGuid, and after each change the entire grid
 * is reloaded rather than a single row.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.ClaimType.BusinessLogic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ClaimType.Client
{
    public class ClaimTypeRefreshAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Refresh is available even with no row selected.
            return true;
        }
    }

    public class ClaimTypeAddAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (FrmClaimType form = new FrmClaimType())
            {
                // Uses the parameterless ShowDialog, unlike the edit action, which passes the
                // row's Guid. The grid reloads only when the dialog returns OK.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }

    public class ClaimTypeEditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var claimTypeId = gridController.RowGuid(row);

            using (var form = new FrmClaimType())
            {
                if (form.ShowDialog(claimTypeId) == DialogResult.OK)
                {
                    // Refreshing rebuilds the rows, so the edited record is reselected by Guid
                    // afterwards. The cast requires the controller to be a concrete
                    // GridController.
                    gridController.RefreshData();
                    ((GridController)gridController).SelectRowByGuid(claimTypeId);
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class ClaimTypeDeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Deletion runs immediately, with no confirmation prompt, through a new ClaimTypeBl
            // created for this call.
            var claimTypeId = gridController.RowGuid(row);

            var bl = new ClaimTypeBl();
            bl.Delete(claimTypeId);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class ClaimTypeReviveAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var claimTypeId = gridController.RowGuid(row);

            var bl = new ClaimTypeBl();
            bl.Revive(claimTypeId);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Revive is offered only for rows whose DATE_DELETED is not null, the same test
            // ClaimTypeRowStyle uses to paint rows red.
            return row != null && !row.IsNull("DATE_DELETED");
        }
    }

    internal class ClaimTypeCopyAction : Dictionary.Client.Tools.DictionaryActions.DictionaryCopyAction, IPluginGridAction
    {
        /// <summary>
        /// The configuration gives the base copy action its claim-type business logic.
        /// </summary>
        public ClaimTypeCopyAction()
            : base(new ClaimTypeDictionaryConfiguration())
        {

        }

        /// <summary>
        /// The new keyword hides the base Execute; the class names IPluginGridAction again, so the
        /// grid calls this one.
        /// </summary>
        public new void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return false;
        }
    }

    public class ClaimTypeSearchAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return false;
        }
    }
}
