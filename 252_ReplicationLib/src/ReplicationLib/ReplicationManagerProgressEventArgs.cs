/*
 * Carries a progress message and percentage that the chainable Update overloads can change, so one
 * instance can be reused for successive reports.
 */
namespace ReplicationLib
{
    public class ReplicationManagerProgressEventArgs
    {
        public string MessageText { get; private set; }
        public int ProgressPercent { get; private set; }

        /// <summary>
        /// Leaves MessageText null and ProgressPercent 0.
        /// </summary>
        public ReplicationManagerProgressEventArgs()
        {
        }

        public ReplicationManagerProgressEventArgs(string aMessageText)
        {
            MessageText = aMessageText;
            ProgressPercent = 0;
        }

        public ReplicationManagerProgressEventArgs(string aMessageText, int aProgressPercent)
        {
            MessageText = aMessageText;
            ProgressPercent = aProgressPercent;
        }

        /// <summary>
        /// Each Update changes only the values it is given and returns the same instance.
        /// </summary>
        public ReplicationManagerProgressEventArgs Update(string aMessageText)
        {
            MessageText = aMessageText;
            return this;
        }

        /// <summary>
        /// The percent is stored as given; no range is enforced.
        /// </summary>
        public ReplicationManagerProgressEventArgs Update(int aProgressPercent)
        {
            ProgressPercent = aProgressPercent;
            return this;
        }

        public ReplicationManagerProgressEventArgs Update(string aMessageText, int aProgressPercent)
        {
            MessageText = aMessageText;
            ProgressPercent = aProgressPercent;
            return this;
        }
    }
}
