/*
 * Console entry point that runs the invoice-out load task over a directory and file mask, printing
 * its progress messages and any exception.
 */
using System;
using ralraRex.UpdateServer.Tasks.LoadInvoiceOutTask;

namespace ralraRex.ImportInvoiceOut
{
    class Program
    {
        static void Main(string[] args)
        {
            // Anything other than exactly two arguments prints a usage message and exits without
            // running the task.
            if (args == null || args.Length != 2)
            {
                Console.WriteLine("Должно быть 2 входных параметра: каталог и маска файлов");
                return;
            }

            // Both arguments are trimmed before being passed as the data directory and the file
            // mask.
            LoadInvoiceOutTask oTask = new LoadInvoiceOutTask(new LoadInvoiceOutTaskSettings {PathOfDataFile = args[0].Trim(), DataFileMask = args[1].Trim()});
            oTask.Progress += (obj) => Console.WriteLine(obj.Message);
            try
            {
                oTask.Execute();
            }
            catch(Exception ex)
            {
                Console.WriteLine("Ошибка при выполнении задачи");
                Console.WriteLine(ex);
            }

            
        }
    }
}
