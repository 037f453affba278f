/*
 * Connects a supplier goods code list form to its model. The constructor copies the model's
 * starting filter values into the view, binds the model's items and subscribes to view events.
 * SyncModel copies the view's filter fields back to the model before filtering or creating an
 * item. Add and edit open a SupplierGoodsCodeController for one item and touch the model and grid
 * only when that controller raises Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client {
	public class SupplierGoodsCodeCollectionController {

		private readonly SupplierGoodsCodeCollectionForm _view;
		private readonly SuppplierGoodsCodeCollectionModel _model;

		public SupplierGoodsCodeCollectionController () {

			_model = new SuppplierGoodsCodeCollectionModel ();
			_view = new SupplierGoodsCodeCollectionForm ();

			_view.IdContractor = _model.IdContractor;
			_view.Code = _model.Code;
			_view.Goods = _model.Goods;
			
			_view.SetDataSource (_model.Items);

			_view.FilterChanged += OnFilterChanged;
			_view.SelectionChanged += OnSelectionChanged;
			_view.CellFormatting += OnCellFormatting;

			_view.Add += OnAdd;
			_view.Edit += OnEdit;
			_view.Restore += OnRestore;
			_view.Delete += OnDelete;
		}

		private void OnCellFormatting (object sender, DataGridViewCellFormattingEventArgs e) {

			// Header cells arrive with a negative row index, which has no model item.
			if (e.RowIndex < 0) {
				return;
			}

			var item = _model [e.RowIndex];

			// A DateDeleted other than DateTime.MinValue marks a deleted row, drawn red and struck
			// through; SelectionBackColor keeps it red while selected.
			if (item.DateDeleted != DateTime.MinValue) {
				e.CellStyle.ForeColor = Color.Red;
				e.CellStyle.Font = new Font (e.CellStyle.Font, FontStyle.Strikeout);
				e.CellStyle.SelectionBackColor = Color.Red;
			}
		}

		private void OnRestore (object sender, EventArgs e) {

			// Indexes are captured before the model call so the same rows are refreshed
			// afterwards.
			var indexes = _view.SelectedIndexes;

			_model.Restore (indexes);
			_view.RefreshDataSource (false, indexes);
		}

		private void OnDelete (object sender, EventArgs e) {

			var indexes = _view.SelectedIndexes;

			_model.Delete (_view.SelectedIndexes);
			_view.RefreshDataSource (false, indexes);
		}

		private void OnEdit (object sender, EventArgs e) {

			var indexes = _view.SelectedIndexes;

			// Editing needs exactly one selected row, matching SetEditEnabled.
			if (indexes.Length != 1) {
				return;
			}

			var index = indexes [0];
			Edit (index);
		}

		private void OnAdd (object sender, EventArgs e) {

			// The model takes the view's current filter values before the new item is created.
			SyncModel ();

			var item = _model.CreateNew ();

			var controller = new SupplierGoodsCodeController (item);

			controller.Save += (s, p) => {

				int index;
				// Add gives back the new row index and a flag for whether the item matches the
				// filter, and both go on to RefreshDataSource.
				var inFilter = _model.Add (item, out index);

				_view.RefreshDataSource (inFilter, new int [] { index });
			};

			controller.Edit ();
		}

		private void Edit (int index) {

			var code = _model.Get (index);
			var controller = new SupplierGoodsCodeController (code);

			controller.Save += (s, p) => {

				// Runs only when the editor raises Save.
				_model.Replace (index, code);
				_view.RefreshDataSource (false, new int [] { index });
			};

			controller.Edit ();
		}

		private void OnSelectionChanged (object sender, EventArgs e) {
			
			// A mixed selection of deleted and live rows enables both Delete and Restore.
			_view.SetDeleteEnabled (_model.GetCodes (_view.SelectedIndexes, c => c.DateDeleted == DateTime.MinValue).Length > 0);
			_view.SetRestoreEnabled (_model.GetCodes (_view.SelectedIndexes, c => c.DateDeleted != DateTime.MinValue).Length > 0);
			_view.SetEditEnabled (_view.SelectedIndexes.Length == 1);
		}

		private void OnFilterChanged (object sender, EventArgs e) {

			SyncModel ();

			_model.ApplyFilter ();
			_view.RefreshDataSource (true, new int [0]);
		}

		private void SyncModel () {

			_model.IdContractor = _view.IdContractor;
			_model.Code = _view.Code;
			_model.IdGoods = _view.IdGoods;
			_model.Goods = _view.Goods;
		}

		public void Edit () {

			// Filtering once first fills the grid before the form is shown.
			OnFilterChanged (this, EventArgs.Empty);
			AppManager.RegisterForm (_view, "");
			_view.Show ();
			_view.WindowState = FormWindowState.Maximized;
		}
	}

}
