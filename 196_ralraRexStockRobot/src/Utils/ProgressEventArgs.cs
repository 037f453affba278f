namespace ralraRex.StockRobot.Utils
{
    using System;

    /// <summary>
    /// A state text of a robot (connecting, ready, progress of an article load).
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
