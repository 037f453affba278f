/*
 * Runs one replication pass for a pharmacy database. It uses the same mode selection and timestamp
 * bookkeeping as the central-office sender but sends different data: e-shop, goods-code log and
 * registry changes for the dictionary modes, and lots, cheques, invoices and interfirm movings for
 * the document modes. With no mode flag it falls back to the short dictionary mode, so no
 * marketing is sent from here. Each mode saves SenderTsManager.CurrentTS under its own key once
 * its sends finish.
 */
using System.Linq;
using NLog;

namespace ralraRex.Replication.Sender
{
    public class SenderPharmacy : SenderManager, Interfaces.ISender
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private SenderFactoryArg m_Sfa;

        public SenderPharmacy(SenderFactoryArg aSfa) : base(aSfa.RabbitConfigurationManager, aSfa.ToGlobalCode)
        {
            m_Sfa = aSfa;
        }

        public void Send()
        {
            string routingKey = GetRoutingKey();

            // Reads all stored timestamps and the current database timestamp once, before any
            // branch runs.
            SenderTsManager tsm = new SenderTsManager(m_Sfa.FullOnlyMarketing, ReplicationRmType);

            // Flags are tested in a fixed order and each branch returns, so only the first flag
            // that is set takes effect.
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

            Send_ClassicDictionaryShort(tsm, routingKey);
        }

        private void Send_ClassicDictionaryShort(SenderTsManager aSTM, string routingKey)
        {
            // Uses the newest of the three watermarks: LastTS 100, short 250 and full 180 give
            // 250.
            long lastTimeTS = new[] { aSTM.LastTS, aSTM.LastTSDictionaryShort, aSTM.LastTSDictionaryFull }.Max();

            SendDocChangesEShop(lastTimeTS, routingKey, ConfigAll);
            SendChangesGoodsCodeLog(lastTimeTS, routingKey, ConfigAll); //поиск в журнале изменения цен и наценок в номенклатуре ОУ
            SendChangesRegistryMZ(lastTimeTS, routingKey, ConfigAll);

            // Electronic document management starts from LastTS alone, not from the newest-of
            // value above.
            SendElectronicDocumentManagement(aSTM.LastTS, routingKey, ConfigAll);


            aSTM.SaveLastTSDictionaryShort(aSTM.CurrentTS);
        }

        private void Send_ClassicDictionaryFull(SenderTsManager aSTM, string routingKey)
        {
            // Zero makes each call send from the start.
            long lastTimeTS = 0;

            SendDocChangesEShop(lastTimeTS, routingKey, ConfigAll);
            SendChangesGoodsCodeLog(lastTimeTS, routingKey, ConfigAll); //поиск в журнале изменения цен и наценок в номенклатуре ОУ
            SendChangesRegistryMZ(lastTimeTS, routingKey, ConfigAll);

            SendElectronicDocumentManagement(lastTimeTS, routingKey, ConfigAll);


            aSTM.SaveLastTSDictionaryFull(aSTM.CurrentTS);
        }

        private void Send_ClassicDocumentShort(SenderTsManager aSTM, string routingKey)
        {
            // Takes the newest of the two document watermarks: short 40 and full 90 give 90.
            long lastTimeTS = new[] { aSTM.LastTSDocumentShort, aSTM.LastTSDocumentFull }.Max();

            SendLot(lastTimeTS, routingKey, ConfigAll);
            SendCheque(lastTimeTS, routingKey, ConfigAll);
            SendInvoice(lastTimeTS, routingKey, ConfigAll);

            SendInterfirmMovings(lastTimeTS, routingKey, ConfigAll, false);


            aSTM.SaveLastTSDocumentShort(aSTM.CurrentTS);
        }

        private void Send_ClassicDocumentFull(SenderTsManager aSTM, string routingKey)
        {
            long lastTimeTS = 0;

            SendLot(lastTimeTS, routingKey, ConfigAll);
            SendCheque(lastTimeTS, routingKey, ConfigAll);
            SendInvoice(lastTimeTS, routingKey, ConfigAll);

            SendInterfirmMovings(lastTimeTS, routingKey, ConfigAll, false);

            aSTM.SaveLastTSDocumentFull(aSTM.CurrentTS);
        }
    }
}
