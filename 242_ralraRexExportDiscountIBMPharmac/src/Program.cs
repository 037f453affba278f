/*
 * Runs the pharmacy directory export task from a settings file whose path is the first argument,
 * echoing progress messages and any failure to the console.
 */
using System;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM;
using ralraRex.MetaData.Core;

namespace ralraRex.ExportDiscountIBM.PharmacyDirectory
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");
            if (args.Length > 0)
            {
                // Only args[0] is read; any further arguments are ignored.
                var settings = new ExportDiscountIBMPharmacyDirectoryTaskSettings(args[0]);
                var task = new ExportDiscountIBMPharmacyDirectoryTask(settings);

                // Subscribed before Execute so progress from the whole run is printed.
                task.Progress += (t) => Console.WriteLine(t.Message);

                try
                {
                    task.Execute();
                }
                catch (Exception ee)
                {
                    // The exception is printed, not rethrown, so Main returns normally even when
                    // the task fails.
                    Console.WriteLine("Ошибка при выполнений задачи");
                    Console.WriteLine(ee);
                }
            }
            else
            {
                Console.WriteLine("Необходимо указать путь к файлу с параметрами загрузки");
            }
        }
    }
}
