/*
 * Builds a warning listing the sending or receiving contractors whose replication config exists
 * but is inactive. Missing configs are not reported here, unlike in the error class.
 */
using System.Text;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorReplicationActiveValidationWarning : BaseValidationWarning
    {
        public InvalidContractorReplicationActiveValidationWarning(InvalidContractorReplicationActiveData data)
        {
            string msgReplConfigFromIsNotActive = null;
            string msgReplConfigToIsNotActive = null;

            // Requiring a non-null config first skips missing configs. With data built by the data
            // class, it also means ContractorFrom is loaded.
            if (data.ReplConfigFrom != null && !data.ReplConfigFrom.IS_ACTIVE)
            {
                msgReplConfigFromIsNotActive = string.Format("Контрагент {0} не активен в настройках репликации.",
                                                             data.ContractorFrom.NAME);
            }

            if (data.ReplConfigTo != null && !data.ReplConfigTo.IS_ACTIVE)
            {
                msgReplConfigToIsNotActive = string.Format("Контрагент {0} не активен в настройках репликации.",
                                                           data.ContractorTo.NAME);
            }

            StringBuilder builder = new StringBuilder();
            if (msgReplConfigFromIsNotActive != null)
            {
                builder.AppendLine(msgReplConfigFromIsNotActive);
            }
            if (msgReplConfigToIsNotActive != null)
            {
                builder.AppendLine(msgReplConfigToIsNotActive);
            }
            // _message is set only if at least one of the two lines was produced.
            if (builder.Length > 0)
            {
                _message = builder.ToString();
            }
        }
    }
}
