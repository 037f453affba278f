/*
 * Console entry point that turns three command-line arguments into settings for
 * LoadInternetOrderTask, echoes its progress messages, runs it, and prints any exception.
 */
namespace ralraRex.ImportInternetOrder
{
    using System;
    using ralraRex.UpdateServer.Tasks.LoadInternetOrderTask;

    class Program
    {
        static void Main(string[] args)
        {
            // Any argument count other than exactly three prints usage text and exits without
            // running the task.
            if (args == null || args.Length != 3)
            {
                Console.WriteLine(@"Должно быть 3 входных параметра: путь к каталогу с файлами, маска файлов и флаг авторезервирования");
                return;
            }

            // Convert.ToBoolean accepts only "True" or "False", ignoring case; any other flag text
            // throws here, before the try.
            var task = new LoadInternetOrderTask(new LoadInternetOrderTaskSettings
            {
                PathOfDataFile = args[0].Trim(),
                DataFileMask = args[1].Trim(),
                AutoReserve = Convert.ToBoolean(args[2])
            });

            task.Progress += (obj) => Console.WriteLine(obj.Message);

            try
            {
                task.Execute();
            }
            catch (Exception exp)
            {
                Console.WriteLine(@"Ошибка при выполнении задачи");
                Console.WriteLine(exp);
            }
        }
    }
}
