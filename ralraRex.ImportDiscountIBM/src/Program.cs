using System;
using ralraRex.UpdateServer.Tasks.ImportDiscountIBM;
using ralraRex.MetaData.Core;
using ImportTask = ralraRex.UpdateServer.Tasks.ImportDiscountIBM.ImportDiscountIBM;

namespace ralraRex.ImportDiscountIBM
{
    /// <summary>
    /// Runs 219's import of IBM discount cards with the settings file named by the first argument, as
    /// the programs 242/245/247 run 213's exports.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");
            if (args.Length > 0)
            {
                var settings = new ImportDiscountIBMSettings(args[0]);
                using (var task = new ImportTask(settings))
                {
                    task.Progress += (t) => Console.WriteLine(t.Message);

                    try
                    {
                        task.Execute();
                    }
                    catch (Exception ee)
                    {
                        Console.WriteLine("Ошибка при выполнений задачи");
                        Console.WriteLine(ee);
                    }
                }
            }
            else
            {
                Console.WriteLine("Необходимо указать путь к файлу с параметрами загрузки");
            }
        }
    }
}
