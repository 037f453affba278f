/*
 * Reads the report from a PDX45 terminal object into a DataTable and checks whether a device
 * answers. After every call into the terminal, _MonitorErrorState reads ResultCode and throws with
 * the terminal's description on any non-zero code, so a failure at any step stops the sequence
 * right there. _GetData enables the device, begins the report, builds the columns from the field
 * names, copies each record, then ends the report and disables the device again.
 */
using System;
using System.Data;
using PDX1C;

namespace ralraRex.Client.Core.TCD
{
    public class TCDCipherLabWrapper : TCDWrapper
    {
        private PDX45 _terminal;

        public TCDCipherLabWrapper()
        {
            _terminal = new PDX45();
        }

        public bool IsConnected()
        {
            try
            {
                // With no device counted this returns false at once. Otherwise it enables the
                // device with retries, disables it again, and turns any exception from those
                // checks into false.
                if (_terminal.DeviceCount <= 0) return false;
                _SetEnableDeviceWithPing(true, 3, 1000);
                _MonitorErrorState();
                _SetEnableDevice(false);
                _MonitorErrorState();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        protected override DataTable _GetData()
        {
            // This is checked before the device is touched, so nothing is enabled when no device
            // is present.
            if (_terminal.DeviceCount < 1)
                throw new Exception("Нет доступных устройств");
            var dataTable = new DataTable();
            _SetEnableDevice(true);
            _MonitorErrorState();
            _terminal.ShowProgress = true;
            _terminal.BeginReport();
            _MonitorErrorState();
            // The columns must exist before any rows are filled, because _FillDataTable writes
            // values by column index j, which has to match the field index.
            _FillDataTableStucture(dataTable);
            _MonitorErrorState();
            _FillDataTable(dataTable);
            _MonitorErrorState();
            _terminal.EndReport();
            _MonitorErrorState();
            _SetEnableDevice(false);
            _MonitorErrorState();
            return dataTable;
        }

        private void _FillDataTable(DataTable dataTable)
        {
            for (var i = 0; i < _terminal.ReportRecordCount; i++)
            {
                // Each record is fetched first, then each field is read by setting
                // ReportFieldIndex and then reading ReportField for that index.
                _terminal.GetRecord();
                var dataRow = dataTable.NewRow();
                for (var j = 0; j < _terminal.ReportFieldCount; j++)
                {
                    _terminal.ReportFieldIndex = j;
                    dataRow[j] = _terminal.ReportField;
                }
                dataTable.Rows.Add(dataRow);
            }
        }

        private void _FillDataTableStucture(DataTable dataTable)
        {
            for (var i = 0; i < _terminal.ReportFieldCount; i++)
            {
                _terminal.ReportFieldIndex = i;
                dataTable.Columns.Add(_terminal.ReportFieldName);
            }
        }

        private void _SetEnableDevice(bool enable)
        {
            _terminal.DeviceEnabled = enable;
        }

        private void _SetEnableDeviceWithPing(bool enable, int count, int timeSleep)
        {
            // Stops at the first attempt that leaves ResultCode at zero. If every attempt fails it
            // returns without an error and leaves the last code for the caller's
            // _MonitorErrorState to throw. With count 3 and timeSleep 1000 there are at most three
            // attempts and three seconds of sleep, because a failed last attempt also sleeps.
            for (var i = 0; i < count; i++)
            {
                _terminal.DeviceEnabled = enable;
                if (_terminal.ResultCode == 0)
                    return;
                System.Threading.Thread.Sleep(timeSleep);
            }
        }

        private void _MonitorErrorState()
        {
            if (_terminal.ResultCode != 0)
                throw new Exception($"Ошибка при работе с ТСД:{_terminal.ResultDescription}");
        }
    }
}
