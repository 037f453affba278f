/*
 * Shows the weekly schedule of the delivery point selected in the MASTER grid inside the
 * DeliveryPointSchedule grid. Initialize finds both grids and subscribes to the schedule grid's
 * PageLoaded event. Each page load disposes the old table, reads the master row guid, fetches the
 * schedule through the delivery point data manager and builds a text table with a label column and
 * one column per weekday. FillData fills that table with an hours row and, if needed, a break row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections;

namespace ralraRex.EShop.Controls
{
    public class DeliveryPointControl : UserControl, IPluginComponent
    {
        private GridController _dynamicGridController;
        /// <summary>
        /// Filled during Initialize with the field names of the schedule grid's meta columns.
        /// </summary>
        private readonly HashSet<string> _persistentColumns = new HashSet<string>();
        private GridController _masterGridController;

        public Control Control { get { return this; } }

        
        public MetaComponent MetaComponent { get; private set; }

        private void OnPageLoaded(object sender, PageLoadEventAgrs args)
        {
            // Grid updates are suspended while the data source is swapped. EndUpdate sits in
            // finally, so it also runs on the early return.
            _dynamicGridController.GridView.BeginUpdate();
            try
            {
                if (_dynamicGridController.DataSource != null)
                {
                    _dynamicGridController.DataSource.Dispose();
                }

                _dynamicGridController.DataSource = null;

                var idDeliveryPoint = _masterGridController.RowGuid();
                // When no master row is selected, the grid is left without a data source.
                if (idDeliveryPoint == Guid.Empty)
                {
                    return;
                }
                var pDeliveryPointDataManager = new DeliveryPointDataManager();
                IList<WorkingHours> proj = pDeliveryPointDataManager.GetSchedule(idDeliveryPoint);

                // Column order matters: FillData fills positions 1 to 7 by DayOfWeek, so position
                // 1 is Monday and position 7 is Sunday.
                var table = new DataTable { TableName = _dynamicGridController.MetaGrid.Mnemocode };
                table.Columns.Add("Type", typeof(string));
                table.Columns.Add("Monday", typeof(string));
                table.Columns.Add("Tuesday", typeof(string));
                table.Columns.Add("Wednesday", typeof(string));
                table.Columns.Add("Thursday", typeof(string));
                table.Columns.Add("Friday", typeof(string));
                table.Columns.Add("Saturday", typeof(string));
                table.Columns.Add("Sunday", typeof(string));
                FillData(proj, table);

                _dynamicGridController.DataSource = table;

            }
            finally
            {
                _dynamicGridController.GridView.EndUpdate();
            }
        }

        void FillData(IList<WorkingHours> projections, DataTable table)
        {
            if (projections == null)
            {
                throw new ArgumentNullException("projections");
            }

            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // Both arrays match the column count, which is eight here, and index 0 holds the row
            // label.
            var rowWorkHours = new object[table.Columns.Count];
            var rowWorkBreakHours = new object[table.Columns.Count];

            rowWorkHours[0] = "Рабочее время:";
            rowWorkBreakHours[0] = "Перерыв:";

            for (int i = 1; i <= 7; i++)
            {
                // DayOfWeek must run from 1 (Monday) to 7 (Sunday). SingleOrDefault throws
                // InvalidOperationException if two entries share a day. A day with no entry shows
                // the day-off text in both rows.
                var workHours = projections.SingleOrDefault(x => x.DayOfWeek == i);

                string workHoursStr;
                string workHoursStrB;
                if (workHours == null)
                {
                    workHoursStr = "Выходной";
                    workHoursStrB = "Выходной";
                }
                else
                {
                    // An empty BreakTimeFrom means the day has no break, and BreakTimeTo is then
                    // ignored.
                    if (String.IsNullOrEmpty(workHours.BreakTimeFrom))
                    {
                        workHoursStr = string.Format("{0} - {1}", workHours.WorkTimeFrom, workHours.WorkTimeTo);
                        workHoursStrB = "Без перерыва";
                    }
                    else
                    {
                        workHoursStr = string.Format("{0} - {1}", workHours.WorkTimeFrom, workHours.WorkTimeTo);
                        workHoursStrB = string.Format("{0} - {1}", workHours.BreakTimeFrom, workHours.BreakTimeTo);
                    }
                }
                rowWorkHours[i] = workHoursStr;
                rowWorkBreakHours[i] = workHoursStrB;
            }
            table.Rows.Add(rowWorkHours);
            // The break row is added only if at least one day has a break. Example: Monday
            // 09:00-18:00 with a 13:00-14:00 break, plus Tuesday without a break, gives a break
            // row of label, "13:00 - 14:00", the no-break text, and day-off text for the remaining
            // days.
            if (projections.Where(x => !string.IsNullOrEmpty(x.BreakTimeFrom)).Any())
            {
                table.Rows.Add(rowWorkBreakHours);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the grid from calling back into a disposed control.
            if (disposing && _dynamicGridController != null)
                _dynamicGridController.PageLoaded -= OnPageLoaded;

            base.Dispose(disposing);
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            if (pluginForm == null) throw new ArgumentNullException("pluginForm");
            if (metaComponent == null) throw new ArgumentNullException("metaComponent");
            MetaComponent = metaComponent;
            // Both grids must exist under these names and be GridController instances; otherwise
            // InvalidOperationException is thrown.
            _masterGridController = pluginForm.Grid("MASTER") as GridController;
            if (_masterGridController == null)
            {
                throw new InvalidOperationException("Не найден грид 'MASTER'");
            }
            _dynamicGridController = pluginForm.Grid("DeliveryPointSchedule") as GridController;
            if (_dynamicGridController == null)
            {
                throw new InvalidOperationException("Не найден грид 'DeliveryPointSchedule'");
            }
            _dynamicGridController.PageLoaded += OnPageLoaded;
            if (_dynamicGridController.GridView == null)
            {
                throw new InvalidOperationException("_dynamicGridController.GridView is null");
            }
            // The set is cleared first so that a repeated Initialize keeps no names from an
            // earlier grid.
            _persistentColumns.Clear();
            foreach (var mCol in _dynamicGridController.MetaGrid.Columns)
            {
                _persistentColumns.Add(mCol.FieldName);
            }
        }

        public void EditParameters(MetaComponent metaComponent) { }

        public bool UseMinDate { get { return false; } }
    }
}
