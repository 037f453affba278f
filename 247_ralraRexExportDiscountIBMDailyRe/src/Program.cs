/*
 * Console entry point that builds report-task settings from the file path in the first argument,
 * runs the task, echoes its progress messages and prints any exception.
 */
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM;
using ralraRex.UpdateServer;
using System;

namespace ralraRex.ExportDiscountIBM.DailyReport
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");
            if (args.Length > 0)
            {
                // Only args[0] is read; any further arguments are ignored.
                var settings = new ExportDiscountIBMDailyReportTaskSettings(args[0]);
                var exportDiscountIBMDailyReportTask = new ExportDiscountIBMDailyReportTask(settings);
                // Subscribed before Execute so every progress message raised during the run is
                // printed.
                exportDiscountIBMDailyReportTask.Progress += (obj) => Console.WriteLine(obj.Message);
                try
                {
                    exportDiscountIBMDailyReportTask.Execute();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Ошибка при выполнений задачи");
                    Console.WriteLine(e);
                }
            }
            else
            {
                // With no arguments nothing runs; only this usage message is printed.
                Console.WriteLine("Необходимо указать путь к файлу с параметрами загрузки");
            }
        }
    }
}
