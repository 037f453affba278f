/*
 * Runs one replication pass for the central office. Send picks exactly one mode from the
 * command-line flags, in the order dictionary short, dictionary full, document short, document
 * full, marketing only, and falls back to sending every dictionary group when none is set. Each
 * mode reads its starting timestamp from a SenderTsManager built once per pass and passes it to
 * the inherited SendXxx methods. It then saves the manager's CurrentTS under that mode's own key,
 * so the next pass picks up where this one ended. Calls that take ToGlobalCode with ConfigTarget
 * address one target; the rest use the routing key with ConfigAll.
 */
using System.Linq;

namespace ralraRex.Replication.Sender
{
    public partial class SenderCO : SenderManager, Interfaces.ISender
    {
        /// <summary>
        /// Flags and routing target for this pass; its properties are read from the command-line
        /// parser on each access.
        /// </summary>
        private SenderFactoryArg m_Sfa;

        public SenderCO(SenderFactoryArg aSfa) : base(aSfa.RabbitConfigurationManager, aSfa.ToGlobalCode)
        {
            m_Sfa = aSfa;
        }

        public void Send()
        {
            string routingKey = GetRoutingKey();

            // Loads every stored timestamp and the current database timestamp now, before any
            // sending, so all modes in this pass save the same CurrentTS.
            SenderTsManager tsm = new SenderTsManager(m_Sfa.FullOnlyMarketing, ReplicationRmType);

            // If several flags are set, only the first matching one runs, because each branch
            // returns.
            if (m_Sfa.ClassicDictionaryShort)
            {
                Send_ClassicDictionaryShort(tsm, routingKey);
                return;
            }

            if (m_Sfa.ClassicDictionaryFull)
            {
                Send_ClassicDictionaryFull(tsm, routingKey);
                return;
            }
            if (m_Sfa.ClassicDocumentShort)
            {
                Send_ClassicDocumentShort(tsm, routingKey);
                return;
            }
            if (m_Sfa.ClassicDocumentFull)
            {
                Send_ClassicDocumentFull(tsm, routingKey);
                return;
            }

            if (m_Sfa.GarronexMarketingOnly)
            {
                Send_GarronexMarketing_Only(tsm, routingKey);
                return;
            }

            Send_All_Dictionary(tsm, routingKey);
        }

        private void Send_GarronexMarketing_Only(SenderTsManager aSTM, string routingKey)
        {
            // LastTSMarketing is saved only when marketing was actually sent, so with marketing
            // switched off the stored value stays as it was.
            if (RabbitConfigurationManager.IsSendGarronexMarketing && !m_Sfa.GarronexMarketingOff)
            {
                //обмен Маркетингом
                SendChangesGarronexMarketing_All(aSTM.LastTSMarketing, routingKey, ConfigAll);
                SendChangesGarronexMarketing_Target(aSTM.LastTSMarketing, ToGlobalCode, ConfigTarget);
                SendChangesGarronexCompensatedDiscount_Target(aSTM.LastTSMarketing, ToGlobalCode, ConfigTarget);
                SendChangesGarronexProductPhoto_Target(aSTM.LastTSMarketing, ToGlobalCode, ConfigTarget);
                // Goods priority takes no timestamp and is sent in full every time.
                SendChangesGarronexGoodsPriority(routingKey, ConfigAll);
                aSTM.SaveLastTSMarketing(aSTM.CurrentTS);
            }
        }

        private void Send_All_Dictionary(SenderTsManager aSTM, string routingKey)
        {
            // This call also saves LastTSDictionaryShort, and the marketing call below may save
            // LastTSMarketing, before LastTS itself is saved at the end.
            Send_ClassicDictionaryShort(aSTM, routingKey);

            Send_GarronexMarketing_Only(aSTM, routingKey);

            SendPricing(aSTM.LastTS, routingKey, ConfigAll);

            SendDctChangesPList(aSTM.LastTS, routingKey, ConfigAll);

            SendDctChangesEShop(aSTM.LastTS, routingKey, ConfigAll);

            aSTM.SaveLastTS(aSTM.CurrentTS);
        }

        private void Send_ClassicDictionaryShort(SenderTsManager aSTM, string routingKey)
        {
            // Starts from the newest of three watermarks so that a recent full run is not resent:
            // LastTS 100, short 250 and full 180 give 250.
            long lastTimeTS = new[] { aSTM.LastTS, aSTM.LastTSDictionaryShort, aSTM.LastTSDictionaryFull }.Max();

            SendDctChangesLevel0(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel1(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel2(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel3(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel4(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel5(lastTimeTS, routingKey, ConfigAll);

            aSTM.SaveLastTSDictionaryShort(aSTM.CurrentTS);
        }

        private void Send_ClassicDictionaryFull(SenderTsManager aSTM, string routingKey)
        {
            // Zero sends every level from the start; only META still starts from
            // LastTSDictionaryFull.
            long lastTimeTS = 0;

            SendDctChangesLevel0(lastTimeTS, routingKey, ConfigAll);
            SendDctChanges_META(aSTM.LastTSDictionaryFull, routingKey, ConfigAll);
            SendDctChangesLevel1(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel2(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel3(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel4(lastTimeTS, routingKey, ConfigAll);
            SendDctChangesLevel5(lastTimeTS, routingKey, ConfigAll);

            aSTM.SaveLastTSDictionaryFull(aSTM.CurrentTS);
        }

        private void Send_ClassicDocumentShort(SenderTsManager aSTM, string routingKey)
        {
            // The same newest-of rule for documents: short 40 and full 90 give 90.
            long lastTimeTS = new[] { aSTM.LastTSDocumentShort, aSTM.LastTSDocumentFull }.Max();

            SendDocToAll(lastTimeTS, routingKey, ConfigAll);
            SendDocChanges(lastTimeTS, ToGlobalCode, ConfigTarget);

            SendInterfirmMovings(lastTimeTS, routingKey, ConfigAll, true);

            SendElectronicDocumentManagement(lastTimeTS, routingKey, ConfigAll);

            aSTM.SaveLastTSDocumentShort(aSTM.CurrentTS);
        }

        private void Send_ClassicDocumentFull(SenderTsManager aSTM, string routingKey)
        {
            long lastTimeTS = 0;

            SendDocToAll(lastTimeTS, routingKey, ConfigAll);
            SendDocChanges(lastTimeTS, ToGlobalCode, ConfigTarget);

            SendInterfirmMovings(lastTimeTS, routingKey, ConfigAll, true);

            SendElectronicDocumentManagement(lastTimeTS, routingKey, ConfigAll);

            aSTM.SaveLastTSDocumentFull(aSTM.CurrentTS);
        }
    }
}
