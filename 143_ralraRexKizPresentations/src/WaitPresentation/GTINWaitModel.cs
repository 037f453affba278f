/*
 * Defines the messages for a wait presentation: GTINWaitMessage carries text and
 * GTINWaitMessageFinish signals the end. Both types override ToString to return an empty string,
 * so the text can only be read through Message.
 */
namespace ralraRex.Kiz.Presentations.WaitPresentation
{
    public class GTINWaitMessage
    {
        public string Message { get; private set; }


        public GTINWaitMessage(string message)
        {
            Message = message;
        }


        public override string ToString()
        {
            return string.Empty;
        }
    }

    public class GTINWaitMessageFinish
    {
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
