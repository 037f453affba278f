/*
 * A structured-value editor that only sets the control name; all of its behaviour comes from
 * UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Оповещение о необработанных документах.
    /// </summary>
    public class UCSysOptionAlarmOfUnprocDocuments : UCSysOptionStructuredValue
    {
        public UCSysOptionAlarmOfUnprocDocuments()
        {
            Name = "UCSysOptionAlarmOfUnprocDocuments";
        }
    }
}
