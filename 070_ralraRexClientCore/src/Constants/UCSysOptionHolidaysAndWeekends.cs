/*
 * Edits a SYS_OPTION holding two date lists, holidays and working weekends, each shown in a
 * one-column grid. The date column is added on Load, and Object2Control fills the rows.
 * Control2Object reads back every row holding a DateTime and serializes both lists into VALUE. The
 * add buttons insert an empty row and the remove buttons delete the current row; once loaded,
 * edits and removals re-sort the grid ascending.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.SysOptions;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionHolidaysAndWeekends : UserControl, ISysOptionEditor
	{
		public UCSysOptionHolidaysAndWeekends ()
		{
			InitializeComponent ();
		}

		private void UCSysOptionHolidaysAndWeekends_Load (object sender, EventArgs e)
		{
			// LoadDatesToControl and GetDatesFromControl both use Cells[0], so they rely on this
			// column already being in each grid.
			var holidaysCalendarColumn = new UCSysOptionHolidaysAndWeekendsClasses.CalendarColumn ( );
			holidaysView.Columns.Add ( holidaysCalendarColumn );

			var weekendsCalendarColumn = new UCSysOptionHolidaysAndWeekendsClasses.CalendarColumn ( );
			weekendsView.Columns.Add ( weekendsCalendarColumn );
		}

		#region ISysOptionEditor

		public UserControl Control
		{
			get { return this; }
		}

		public Exception ValidateValues ()
		{
			return null;
		}

		public void Control2Object (SYS_OPTION item)
		{
			HolidaysAndWeekendsConfiguration configuration = new HolidaysAndWeekendsConfiguration ( );
			configuration.Holidays = GetDatesFromControl ( this.holidaysView );
			configuration.Weekends = GetDatesFromControl ( this.weekendsView );
			item.VALUE = HolidaysAndWeekendsConfiguration.Serialize ( configuration );
		}

		public void Object2Control (SYS_OPTION item)
		{
			HolidaysAndWeekendsConfiguration configuration;
			try
			{
				// Any failure to deserialize VALUE falls back to a new default configuration
				// instead of propagating.
				configuration = HolidaysAndWeekendsConfiguration.Deserialize ( item.VALUE );
			}
			catch
			{
				configuration = new HolidaysAndWeekendsConfiguration ( );
			}
			
			// Rows are filled before the sort handlers are attached, because setting a cell value
			// fires CellValueChanged and would otherwise re-sort after every row.
			LoadDatesToControl ( this.holidaysView, configuration.Holidays );
			LoadDatesToControl ( this.weekendsView, configuration.Weekends );

			( this.holidaysView ).CellValueChanged += this.SortRows;
			( this.weekendsView ).CellValueChanged += this.SortRows;

			( this.holidaysView ).RowsRemoved += this.SortRows;
			( this.weekendsView ).RowsRemoved += this.SortRows;
        }

		private void LoadDatesToControl ( DataGridView view, List<DateTime> dates )
		{
			foreach (var holiday in dates)
			{
				view.Rows.Add ( );
				view.Rows[ view.Rows.Count - 1 ].Cells[ 0 ].Value = holiday;
			}
		}

		private List<DateTime> GetDatesFromControl (DataGridView view)
		{
			List<DateTime> result = new List<DateTime> ( );
			foreach (DataGridViewRow row in view.Rows)
			{
				// Rows whose first cell holds no date yet are skipped.
				if ( row.Cells[ 0 ].Value is DateTime )
				{
					result.Add ( ( DateTime )row.Cells[ 0 ].Value );
				}
			}

			return result;
		}

		/// <summary>
		/// Shared handler for both grids that re-sorts by the date column in ascending order.
		/// </summary>
		private void SortRows ( object sender, EventArgs e )
		{
			( sender as DataGridView ).Sort ( ( sender as DataGridView ).Columns[ 0 ], System.ComponentModel.ListSortDirection.Ascending );
		}


		private void holidayAddButton_Click ( object sender, EventArgs e )
		{
			this.holidaysView.Rows.Add ( );
		}

		/// <summary>
		/// With no current cell, for example in an empty grid, the click does nothing.
		/// </summary>
		private void holidayRemoveButton_Click ( object sender, EventArgs e )
		{
			if ( this.holidaysView.CurrentCell != null )
			{
				this.holidaysView.Rows.RemoveAt ( this.holidaysView.CurrentCell.RowIndex );
			}
		}

		private void weekendAddButton_Click ( object sender, EventArgs e )
		{
			this.weekendsView.Rows.Add ( );
		}

		private void weekendRemoveButton_Click ( object sender, EventArgs e )
		{
			if ( this.weekendsView.CurrentCell != null )
			{
				this.weekendsView.Rows.RemoveAt ( this.weekendsView.CurrentCell.RowIndex );
			}
		}


		#endregion
	}
}
