/*
 * Console entry point that runs the monthly discount export task from a settings file path and
 * prints its progress and any failure.
 */
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM;
using System;

namespace ralraRex.ExportDiscountIBM.MonthlyReport
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // check NLog.config exists or not
            Logger.CheckLogConfig("NLog.config");

            // Only the first argument is used; any extra arguments are ignored.
            if (args.Length > 0)
            {
                var taskSettings = new ExportDiscountIBMMonthlyReportTaskSettings(args[0]);
                var importExportDiscountIBM = new ExportDiscountIBMMonthlyReportTask(taskSettings);
                // Subscribed before Execute so that progress messages raised during the run are
                // printed.
                importExportDiscountIBM.Progress += (obj) => { Console.WriteLine(obj.Message); };

                // The exception is printed rather than rethrown, so the process ends normally even
                // on failure.
                try
                {
                    importExportDiscountIBM.Execute();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка при выполнений задачи");
                    Console.WriteLine(ex);
                }
            }
            else
            {
                Console.WriteLine("Необходимо указать путь к файлу с параметрами загрузки");
            }
        }
    }
}
