/*
 * Checks three jobs around internet orders. It tests when the hub invoice processing action is
 * enabled, how LoadInternetOrderTask handles a data file it cannot read, and the usage message of
 * the ImportInternetOrder console program. The task test listens through the Progress event, and
 * the console test captures Console.Out and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ralraRex.InternetOrder.Extensions.Client;
using ralraRex.InternetOrderDeliveryList.Client;
using ralraRex.UpdateServer.Tasks.LoadInternetOrderTask;
using Xunit;

namespace ralraRex.InternetOrder.Tests
{
    public class InternetOrderJobTests
    {
        /// <summary>
        /// A row with only the document state, the hub items marker and the hub invoice state.
        /// </summary>
        private static DataRow OrderRow(string documentState, string hubItems, string hubInvoiceState)
        {
            DataTable table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            table.Columns.Add("IS_HUB_ITEM_EXISTS", typeof(string));
            table.Columns.Add("HUB_INVOICE_STATE", typeof(string));
            return table.Rows.Add(documentState, hubItems, hubInvoiceState);
        }

        [Fact]
        public void ProcInvoiceFromHub_IsEnabledOnlyForOrderWithSavedHubInvoice()
        {
            InternetOrderProcInvoiceFromHub action = new InternetOrderProcInvoiceFromHub();

            // Enabled only when the order is in WAIT_HUB, hub items exist and the hub invoice is
            // saved; changing either state disables it, and a null row gives false instead of
            // throwing.
            Assert.True(action.IsEnabled(null, OrderRow("WAIT_HUB", "HUB", "SAVE")));
            Assert.False(action.IsEnabled(null, OrderRow("PROC", "HUB", "SAVE")));
            Assert.False(action.IsEnabled(null, OrderRow("SAVE", "HUB", "PROC")));
            Assert.False(action.IsEnabled(null, null));
        }

        [Fact]
        public void LoadInternetOrderTask_MovesUnreadableFileOutOfDataFolder()
        {
            // A unique folder per run, so the task sees only the file written here.
            string folder = Path.Combine(Path.GetTempPath(), "io-task-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "order.xml");
            File.WriteAllText(file, "not xml");
            try
            {
                List<string> messages = new List<string>();
                LoadInternetOrderTask task = new LoadInternetOrderTask(new LoadInternetOrderTaskSettings
                {
                    PathOfDataFile = folder,
                    DataFileMask = "*.xml",
                    AutoReserve = false
                });
                // Progress is the only channel through which the failure shows, so its messages
                // are collected.
                task.Progress += e => messages.Add(e.Message);

                task.Execute();

                // The unreadable file no longer sits in the data folder, so a later run with the
                // same mask won't pick it up.
                Assert.False(File.Exists(file));
                // The error message names the full path of the file that failed.
                Assert.Contains(messages, m => m.StartsWith("Ошибка: При загрузке файла (" + file + ")"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ImportInternetOrder_WithoutThreeArgumentsPrintsUsage()
        {
            // Console.Out is process-wide, so it is restored in finally even if the entry point
            // throws.
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Loads the program by assembly name and calls its entry point with two arguments
                // instead of three.
                System.Reflection.Assembly.Load("ralraRex.ImportInternetOrder").EntryPoint.Invoke(null, new object[] { new[] { "dir", "*.xml" } });
            }
            finally
            {
                Console.SetOut(saved);
            }

            Assert.StartsWith("Должно быть 3 входных параметра", output.ToString());
        }
    }
}
