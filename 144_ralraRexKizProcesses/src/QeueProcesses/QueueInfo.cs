/*
 * Holds a queue's name, length and average per-element time, and ToString writes them in that
 * order separated by semicolon and tab.
 */
namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class QueueInfo
    {
        public int AvgProcessingTimePerElementMilliseconds { get; set; }

        public string QueueName { get; set; }

        public int QueueLength { get; set; }

        public override string ToString()
        {
            return string.Format("{0};\t{1};\t{2}", QueueName, QueueLength, AvgProcessingTimePerElementMilliseconds);
        }

    }
}
