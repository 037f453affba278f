/*
 * Reads records from a terminal object into a DataTable. The terminal object is static, so every
 * instance of the wrapper shares it. The constructor calls Open to create the object if needed and
 * to enable the device. _GetData runs BeginReport and the record copy inside modal progress
 * dialogs, and each non-zero result code is turned into an exception that carries the terminal's
 * description. Columns are named Field0, Field1 and so on, and at most sixteen fields per record
 * are copied.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Client.Core.TCD
{
    public class TCDOpticonWrapper : TCDWrapper
    {
        /// <summary>
        /// Static, so IsConnected on one instance disables and deletes the device for all of them;
        /// creating a new instance calls Open again.
        /// </summary>
        private static AddIn.TerminalsClass _terminal;
        public TCDOpticonWrapper()
        {
            Open();
        }

        public bool IsConnected()
        {
            // After a report has been begun and ended, the device is switched off and deleted
            // whatever the result. Only a zero from BeginReport counts as connected.
            if (_terminal.DeviceEnabled <= 0)
                return false;
            var beginReport = _terminal.BeginReport();
            _terminal.EndReport();
            _terminal.DeviceEnabled = 0;
            _terminal.DeleteDevice();
            return 0 == beginReport;
        }

        public void Open()
        {
            if (_terminal == null)
                _terminal = new AddIn.TerminalsClass();
            // A value of 1 means the device is already enabled, so the method leaves the existing
            // session as it is.
            if (1 == _terminal.DeviceEnabled) return;//Уже открыто
            var deviceEnable = _terminal.DeviceEnabled = 1;
            _terminal.ShowProgress = 1;
            if (1 != deviceEnable)
                throw new Exception(_terminal.ResultDescription);
        }
        protected override DataTable _GetData()
        {
            var resultTable = new DataTable();
            // Open must have left DeviceEnabled at 1 before a read can start.
            if (1 != _terminal.DeviceEnabled)
                throw new Exception("Устройство не включено");
            // Starts at -1 so that the result check below throws if the dialog's work never
            // assigns a value.
            int result = -1;
            using (var appearingDialog = new ProgressDialog())
            {
                appearingDialog.Cursor = Cursors.WaitCursor;
                appearingDialog.Init("Идёт чтение данных из ТСД...", false, true);
                // BeginReport runs inside the dialog's work handler, and the closure passes its
                // return code out through result.
                appearingDialog.DoWork += (param0, param1) =>
                {
                    result = _terminal.BeginReport();
                };
                appearingDialog.ShowDialog();
            }

            if (0 != result)
                throw new Exception(_terminal.ResultDescription);

            var recordCount = _terminal.GetRecordCount();
            // An empty report, or one with no fields, returns a table with no columns and no rows.
            if (0 == recordCount) return resultTable;
            var fieldsCount = _terminal.GetFieldCount();
            if (0 == fieldsCount) return resultTable;
            for (var i = 0; i < fieldsCount; i++)
                resultTable.Columns.Add($"Field{i}");
            if (recordCount > 0)
            {
                using (var bgView = new ProgressDialog())
                {
                    bgView.Cursor = Cursors.WaitCursor;
                    bgView.Init("Идёт импорт данных из ТСД...", true);
                    bgView.DoWork += (sender, e) =>
                    {
                        var worker = sender as BackgroundWorker;
                        for (var i = 0; i < recordCount; i++)
                        {
                            // Progress is reported before each record, from GetPercent(i,
                            // recordCount), so the last report uses i = recordCount - 1.
                            if (worker != null)
                                worker.ReportProgress(ProgressDialog.GetPercent(i, recordCount));
                            result = _terminal.GetRecord();
                            if (0 != result)
                                throw new Exception(_terminal.ResultDescription);
                            var row = resultTable.NewRow();
                            // Field properties are fixed from Field1 to Field16. With fieldsCount
                            // 3, only Field1 to Field3 fill columns 0 to 2. Columns past sixteen
                            // are left unset.
                            if (fieldsCount >= 1)
                                row[0] = _terminal.Field1;
                            if (fieldsCount >= 2)
                                row[1] = _terminal.Field2;
                            if (fieldsCount >= 3)
                                row[2] = _terminal.Field3;
                            if (fieldsCount >= 4)
                                row[3] = _terminal.Field4;
                            if (fieldsCount >= 5)
                                row[4] = _terminal.Field5;
                            if (fieldsCount >= 6)
                                row[5] = _terminal.Field6;
                            if (fieldsCount >= 7)
                                row[6] = _terminal.Field7;
                            if (fieldsCount >= 8)
                                row[7] = _terminal.Field8;
                            if (fieldsCount >= 9)
                                row[8] = _terminal.Field9;
                            if (fieldsCount >= 10)
                                row[9] = _terminal.Field10;
                            if (fieldsCount >= 11)
                                row[10] = _terminal.Field11;
                            if (fieldsCount >= 12)
                                row[11] = _terminal.Field12;
                            if (fieldsCount >= 13)
                                row[12] = _terminal.Field13;
                            if (fieldsCount >= 14)
                                row[13] = _terminal.Field14;
                            if (fieldsCount >= 15)
                                row[14] = _terminal.Field15;
                            if (fieldsCount >= 16)
                                row[15] = _terminal.Field16;

                            resultTable.Rows.Add(row);
                        }
                    };
                    bgView.ShowDialog();
                }
            }
            // The report is ended only on this path; the early returns above do not reach it.
            result = _terminal.EndReport();
            if (0 != result)
                throw new Exception(_terminal.ResultDescription);
            return resultTable;
        }
    }
}
