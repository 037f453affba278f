/*
 * Wraps the stock-by-lot plugin view named "STOCK2" from AppManager, together with the
 * UCStockFilter control found on it, for modal selection. Show attaches grid and form handlers,
 * shows the form in the chosen mode and detaches the handlers in finally, so they are live only
 * during one Show call. The QUANTITY_DOC column is unbound: subscribers to DocQuantityValueNeeded
 * supply its values, and edits are passed to DocQuantityValueChanged. Editing is limited to that
 * column while AllowQuantityDocEdit is true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.CommonEx.StockFilter;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Store
{
    /// <summary>
    /// Обертка для плагина выбора по остаткам ТМЦ
    /// </summary>
    public class StockSelectWrapper : IDisposable
    {
        #region Members
        private PluginFormView _pluginForm;
		private UCStockFilter _stockFilter;
		private bool _allowQuantityDocEdit = true;
		#endregion // Members

		#region Constructor implementation
		/// <summary>
		/// Конструктор
		/// </summary>
        public StockSelectWrapper()
        {
            _pluginForm = AppManager.GetPluginView("STOCK2");
            // A missing view leaves the filter null, so the check below throws, and a constructed
            // wrapper always holds both the form and the filter.
            _stockFilter = _pluginForm != null ? _pluginForm.FindControl(typeof(UCStockFilter)) as UCStockFilter : null;

            if (_stockFilter == null)
                throw new Exception("Не найден фильтр для журнала товарные остатки по партиям");
                
		}
		
		/// <summary>
		/// Отображает плагин выбора в модальном режиме отбрасывая результат выбора
		/// </summary>
		/// <returns>Результат показа плагина</returns>
        public DialogResult Show()
		{
            return Show(ESelectMode.Multi);
		}
        #endregion // Constructor implementation

        #region Selection implementation
        /// <summary>
        /// Событие обработчика "Реализация плагина выбора"
        /// </summary>
        public event EventHandler Selected;

        /// <summary>
        /// Отображает плагин выбора в модальном режиме
        /// </summary>
        /// <returns>Результат показа плагина</returns>
        public DialogResult Show( ESelectMode selectMode)
        {
            // The cast expects the concrete GridController; the finally block undoes each
            // subscription even when showing the form throws.
            GridController gridController = GridController as GridController;
            try
            {
                gridController.CustomizeColumn += OnCustomizeDocQuantityColumn;
                gridController.GridView.OptionsBehavior.Editable = true;
                gridController.GridView.ShowingEditor += OnShowingEditor;
                gridController.GridView.CustomUnboundColumnData += GridView_CustomUnboundColumnData;
                _pluginForm.Selected += OnSelected;
                _pluginForm.Load += OnPluginFormLoad;
                _pluginForm.Show( selectMode );
                // SelectResult true maps to OK and anything else to Cancel.
                return _pluginForm.SelectResult ? DialogResult.OK : DialogResult.Cancel;

            }
            finally
            {
                gridController.CustomizeColumn -= OnCustomizeDocQuantityColumn;
                // Editable is reset to false, not to whatever it was before Show.
                gridController.GridView.OptionsBehavior.Editable = false;
                gridController.GridView.ShowingEditor -= OnShowingEditor;
                gridController.GridView.CustomUnboundColumnData -= GridView_CustomUnboundColumnData;
                _pluginForm.Selected -= OnSelected;
                _pluginForm.Load -= OnPluginFormLoad;
            }
        }

		private void OnCustomizeDocQuantityColumn(object sender, CustomizeColumnEventArgs e)
		{
			if(e.Column.FieldName == "QUANTITY_DOC")
			{
				// Marking the column unbound makes the grid fetch and store its cells through
				// GridView_CustomUnboundColumnData.
				e.Column.UnboundType = UnboundColumnType.Integer;

				RepositoryItemTextEdit textEdit = e.Column.RealColumnEdit as RepositoryItemTextEdit;
				if(textEdit != null)
				{
					textEdit.Mask.MaskType = MaskType.RegEx;
					// The mask admits only digits, so a negative or fractional quantity cannot be
					// typed.
					textEdit.Mask.EditMask = @"\d+";
				}
			}
		}

		private void OnPluginFormLoad(object sender, EventArgs e)
		{
			GridController gridController = GridController as GridController;
            // The refresh on load makes the grid request the unbound quantities now that the data
            // handler is attached.
            gridController.GridView.RefreshData();
		}

		private void OnDocQuantityValueChanged(DataRowItem lot, int value)
		{
			if(_docQuantityValueChanged == null)
				return;

            _docQuantityValueChanged( this, new DocQuantityValueChangedEventArgs(lot, value ) );
		}

		private void OnShowingEditor(object sender, CancelEventArgs e)
		{
			// An editor already cancelled elsewhere stays cancelled.
			if(e.Cancel)
				return;

			GridView gridView = (GridView)sender;

			// Any column other than QUANTITY_DOC, or any column at all once AllowQuantityDocEdit
			// is false, gets no editor.
			if(gridView.FocusedColumn.FieldName != "QUANTITY_DOC" || !AllowQuantityDocEdit)
				e.Cancel = true;
		}

		public bool AllowQuantityDocEdit
		{
			get { return _allowQuantityDocEdit; }
			set { _allowQuantityDocEdit = value; }
		}

		private void GridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if(e.Column.FieldName != "QUANTITY_DOC")
				return;

			// The grid rows are expected to be DataRowView, and each call wraps the underlying
			// DataRow in a new DataRowItem for the handlers.
			DataRowView rowView = e.Row as DataRowView;

			DataRow row = rowView.Row;
			DataRowItem lot = new DataRowItem(GridController, row);

			if(e.IsGetData)
			{
				// A null result, whether no subscriber answered or the answer was null, leaves the
				// cell value unset.
				int? quantity = OnDocQuantityValueNeeded(lot);
				if(quantity != null)
					e.Value = quantity.Value;
				return;
			}

			// Writes arriving while AllowQuantityDocEdit is false are ignored; a cleared cell is
			// reported as 0.
			if(e.IsSetData && AllowQuantityDocEdit)
			{
				OnDocQuantityValueChanged(lot, (int)(e.Value ?? 0));				
			}
		}

		/// <summary>
		/// Private backing delegate for the internal DocQuantityValueChanged event, invoked by
		/// OnDocQuantityValueChanged.
		/// </summary>
		EventHandler<DocQuantityValueChangedEventArgs> _docQuantityValueChanged;

		private int? OnDocQuantityValueNeeded(DataRowItem lot)
		{
			if (DocQuantityValueNeeded == null)
				return null;

			DocQuantityValueNeededEventArgs e = new DocQuantityValueNeededEventArgs(lot);
            DocQuantityValueNeeded( this, e );
			
			if(e.Quantity == null)
				return null;
			return (int)e.Quantity.Value;
		}

        /// <summary>
        /// A public delegate field rather than an event, so callers may assign it outright as well
        /// as add handlers.
        /// </summary>
        public EventHandler<DocQuantityValueNeededEventArgs> DocQuantityValueNeeded;

        internal event EventHandler<DocQuantityValueChangedEventArgs> DocQuantityValueChanged
		{
			add { _docQuantityValueChanged += value; }
			remove { _docQuantityValueChanged -= value; }
		}

		private void OnSelected(object sender, EventArgs e)
		{
            if( Selected != null )
                Selected( this, e ); 
		}
		
		/// <summary>
		/// Окно не закрывается после выбора предметного объекта (доступно к изменению)
		/// </summary>
		public bool Pinnable
        {
            get { return _pluginForm.Pinnable; }
            set { _pluginForm.Pinnable = value; }
        }

        /// <summary>
        /// Контроллер плагина плагина выбора
        /// </summary>
        public IGridController GridController
        {
            // The controller is always that of the form's first grid, looked up anew on each
            // access.
            get { return _pluginForm.Grid( 0 ); }
        }

		public bool MultiSelect
		{
			get
			{
				// Like Show, this goes through the concrete GridController's GridView, so the
				// setting applies to the live grid.
				GridController gridControl = GridController as GridController;
				GridView view = gridControl.GridView;
				return view.OptionsSelection.MultiSelect;
			}
            set
            {
                GridController gridControl = GridController as GridController;
                GridView view = gridControl.GridView;
                view.OptionsSelection.MultiSelect = value;
            }
		}
        #endregion // Selection implementation

        public static StockRecord GetStockRecord(DataRow row)
        {
            // Creates a new StockRecord from the given row, typically a row taken from the plugin
            // grid.
            return new StockRecord(row);
        }

		#region IDisposable Pattern implemetation
		/// <summary>
		/// Освобождает занятые плагином выбора ресурсы
		/// </summary>
		public void Dispose()
		{
			// After the first call the form is null, so further calls do nothing.
			if(_pluginForm != null)
			{
				_pluginForm.Dispose();
				_pluginForm = null;
				_stockFilter = null;
			}
		}
		#endregion // IDisposable Pattern implemetation

        /// <summary>
        /// The filter found on the plugin form in the constructor; null after Dispose.
        /// </summary>
        public UCStockFilter StockFilter
        {
            get { return _stockFilter; }
        }
    }
}
