/*
 * Grid action that creates a deferred cheque for a processed movement, with a reserve date chosen
 * by the user.
 */
using System.Data;

using ralraRex.CommonEx.Controls.Forms;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Создает отложенный чек.
	/// </summary>
	public class CreateDeferredChequeAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			SysOptionNortavel zcSetting = SysOptionCached.GetNortavel();

			// The date dialog starts from the reserve day count in the cached settings.
			using (FormDateReserve form = new FormDateReserve(zcSetting.ReserveDays))
			{
				if (form.ShowDialog() != DialogResult.OK) { return; }

				MOVEMENT_BL bl = new MOVEMENT_BL();
				bl.CreateDeferredCheque(gridController.RowId(row), form.DateReserve);
				// A full data refresh picks up the new cheque reference, which turns this action
				// off and the delete action on.
				gridController.RefreshData();
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Offered only for processed movements that have no cheque yet.
			return row != null &&
				row["DOCUMENT_STATE"].ToString() == "PROC" &&
				row["ID_CHEQUE_GLOBAL"] == System.DBNull.Value;
		}
	}
}
