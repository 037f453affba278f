/*
 * Console entry point that runs a special-price calculation task with freshly constructed
 * settings, echoing its progress messages, and prints an error line plus the exception if the task
 * throws.
 */
using ralraRex.UpdateServer;
using ralraRex.UpdateServer.Tasks;
using System;

namespace ralraRex.ImportInternetOrder
{
    class Program
    {
        static void Main(string[] args)
        {
            CalculateSpecialPricesTask task = new CalculateSpecialPricesTask(new CalculateSpecialPricesTaskSettings());
            // Subscribed before Execute so messages raised during the run reach the console.
            task.Progress += (TaskProgressEventArgs obj) => Console.WriteLine(obj.Message);

            try
            {
                task.Execute();
            }
            catch(Exception ex)
            {
                Console.WriteLine("Ошибка при выполнении задачи");
                Console.WriteLine(ex);
            }
        }
    }
}
