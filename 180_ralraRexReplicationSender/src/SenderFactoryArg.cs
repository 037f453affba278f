/*
 * Carries what a sender needs for one pass. Only the RabbitConfigurationManager given at
 * construction is stored; the target code and the mode flags are not stored but read from
 * CommandLineParcer on every access.
 */
using ralraRex.Replication.Domain.Configuration;

namespace ralraRex.Replication.Sender
{
    public class SenderFactoryArg
    {
        public RabbitConfigurationManager RabbitConfigurationManager { get; private set; }
        /// <summary>
        /// Both senders pass this to their base constructor, and it is the single target for every
        /// ConfigTarget send.
        /// </summary>
        public string ToGlobalCode { get { return CommandLineParcer.ToGlobalCode; } }

        public bool FullOnlyMarketing { get { return CommandLineParcer.FullOnlyMarketing; } }
        public bool GarronexMarketingOff { get { return CommandLineParcer.GarronexMarketingOff; } }
        public bool GarronexMarketingOnly { get { return CommandLineParcer.GarronexMarketingOnly; } }
        public bool ClassicDictionaryShort { get { return CommandLineParcer.ClassicDictionaryShort; } }
        public bool ClassicDictionaryFull { get { return CommandLineParcer.ClassicDictionaryFull; } }
        public bool ClassicDocumentShort { get { return CommandLineParcer.ClassicDocumentShort; } }
        public bool ClassicDocumentFull { get { return CommandLineParcer.ClassicDocumentFull; } }

        public SenderFactoryArg(RabbitConfigurationManager aRabbitConfigurationManager)
        {
            this.RabbitConfigurationManager = aRabbitConfigurationManager;
        }
    }
}
