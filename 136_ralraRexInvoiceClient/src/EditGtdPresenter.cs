/*
 * Shows a modal dialog for editing the GTD number of a lot row and stores the edit through a
 * stored procedure. Show subscribes to the form's Save, Cancel and Ok events, binds the row's
 * Number property, blocks in ShowDialog, then unsubscribes before the form is disposed. Save sends
 * the lot's global id and the number to USP_UPDATE_GTD_IN_LOT and accepts the row's changes only
 * after the call succeeds; on an error it shows the message instead of rethrowing.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client
{

	internal class EditGtdPresenter
	{
		#region <<< CTOR >>>

		public EditGtdPresenter(GtdObj row)
		{
			_row = row;
		}
		#endregion


		#region << .Show >>
		public void Show()
		{
			using (EditGtdForm editGtdForm = new EditGtdForm())
			{

				editGtdForm.Save += editGtdForm_Save;
				editGtdForm.Cancel += editGtdForm_Cancel;
				editGtdForm.Ok += editGtdForm_Ok;
				
				var bs = new BindingSource(_row, "Number");
				editGtdForm.Bind(bs);

				editGtdForm.ShowDialog();

				editGtdForm.Save -= editGtdForm_Save;
				editGtdForm.Cancel -= editGtdForm_Cancel;
				editGtdForm.Ok -= editGtdForm_Ok;
			}
		}
		#endregion

		private void Save()
		{
			try
			{
				CustomDataService.ExecStoredProc("USP_UPDATE_GTD_IN_LOT", new SqlParameter[]
				{
					CustomDataService.CreateSqlParameter("@ID_LOT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier, _row.IdLotGlobal),
					CustomDataService.CreateSqlParameter("@GTD_NUMBER", System.Data.SqlDbType.VarChar, 100, _row.Number) 
				})
				.AsNonQuery();
				
				
				_row.AcceptChanges();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}


		#region <<< FormEvents >>>
		void editGtdForm_Ok(object sender, EventArgs e)
		{
			Save();
		}

		void editGtdForm_Cancel(object sender, EventArgs e)
		{
			if (_row.IsDirty)
			{
				DialogResult dlgResult = MessageBox.Show("Значение было изменено. Сохранить изменения?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (dlgResult == DialogResult.Yes)
				{
					Save();
					return;
				}
			}

			// Reached when the row was unchanged or the user answered No, so a dirty row is rolled
			// back to its last accepted value.
			if (_row.IsDirty)
			{
				_row.RejectChanges();
			}
		}

		void editGtdForm_Save(object sender, EventArgs e)
		{
			Save();
		}
		#endregion

		#region <<< .private >>>
		private GtdObj _row;

		#endregion
	}

}
