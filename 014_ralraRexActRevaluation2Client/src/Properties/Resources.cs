/*
 * Gives typed access to the assembly's string resources. The ResourceManager is created on first
 * access, reading the resources named "ralraRex.ActRevaluation2.Properties.Resources" from this
 * assembly, and is then reused. Each property looks up its string by key for the current UI
 * culture.
 */
namespace ralraRex.ActRevaluation2.Properties
{
    /// <summary>
    /// Строковые ресурсы сборки (сообщения проверок акта и заявки на переоценку).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // There is no locking, so two threads reading at the same time may each create a
                // manager.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.ActRevaluation2.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string CheckDuplicateBaseRevaluationRequest_Message
        {
            // GetString returns null when the key is absent.
            get { return ResourceManager.GetString("CheckDuplicateBaseRevaluationRequest_Message"); }
        }

        internal static string CheckDuplicateBaseRevaluationRequest_SummaryMessage
        {
            get { return ResourceManager.GetString("CheckDuplicateBaseRevaluationRequest_SummaryMessage"); }
        }
    }
}
