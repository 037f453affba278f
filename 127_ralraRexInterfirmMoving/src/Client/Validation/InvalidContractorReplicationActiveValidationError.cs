/*
 * Builds an error from the replication data of both contractors. A missing config on either side
 * is always reported, while an inactive config is reported only when proc is true. Missing-config
 * lines come first and inactive lines after them, sender before receiver in each group.
 */
using System.Text;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorReplicationActiveValidationError : BaseValidationError
    {
        public InvalidContractorReplicationActiveValidationError(InvalidContractorReplicationActiveData data, bool proc)
        {
            string msgReplConfigFromNull = null;
            string msgReplConfigFromIsNotActive = null;
            string msgReplConfigToNull = null;
            string msgReplConfigToIsNotActive = null;

            // A missing config is reported through ContractorFrom.NAME. The name is left empty
            // when the contractor itself was not loaded.
            if (data.ReplConfigFrom == null)
            {
                msgReplConfigFromNull = string.Format("Контрагент {0} отсутствует в настройках репликации.",
                                                      data.ContractorFrom != null ? data.ContractorFrom.NAME : null);
            }
            else if (proc && !data.ReplConfigFrom.IS_ACTIVE)
            {
                msgReplConfigFromIsNotActive = string.Format("Контрагент {0} не активен в настройках репликации.",
                                                             data.ContractorFrom.NAME);
            }

            if (data.ReplConfigTo == null)
            {
                msgReplConfigToNull = string.Format("Контрагент {0} отсутствует в настройках репликации.",
                                                    data.ContractorTo != null ? data.ContractorTo.NAME : null);
            }
            else if (proc && !data.ReplConfigTo.IS_ACTIVE)
            {
                msgReplConfigToIsNotActive = string.Format("Контрагент {0} не активен в настройках репликации.",
                                                           data.ContractorTo.NAME);
            }

            // For example, a sender with no config plus an inactive receiver config with proc true
            // gives the sender line first, then the receiver line, each ending in a newline.
            StringBuilder builder = new StringBuilder();
            if (msgReplConfigFromNull != null)
            {
                builder.AppendLine(msgReplConfigFromNull);
            }
            if (msgReplConfigToNull != null)
            {
                builder.AppendLine(msgReplConfigToNull);
            }
            if (msgReplConfigFromIsNotActive != null)
            {
                builder.AppendLine(msgReplConfigFromIsNotActive);
            }
            if (msgReplConfigToIsNotActive != null)
            {
                builder.AppendLine(msgReplConfigToIsNotActive);
            }
            // _message is assigned only when at least one line was added. With nothing to report
            // it stays unset.
            if (builder.Length > 0)
            {
                _message = builder.ToString();
            }
        }
    }
}
