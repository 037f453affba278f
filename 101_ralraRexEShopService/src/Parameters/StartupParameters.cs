/*
 * Parses the process command line into a node role, a run mode and three switches. Init must be
 * called before the properties are read; until then they hold default values. Each key is matched
 * as a whole argument, ignoring case.
 */
using System;
using System.Linq;

namespace ralraRex.EShop.Service.Parameters
{
    public class StartupParameters
    {
        private const string MasterKey = @"\Master";
        private const string BitrixKey = @"\Bitrix";
        private const string SlaveKey = @"\Slave";

        private const string ConsoleKey = @"\Console";
        private const string ServiceKey = @"\Service";

        private const string RemainsKey = @"\Remains";

        private const string AutoRecoveryKey = @"\AutoRecovery";
        private const string ConfigureKey = @"\Configure";

        public RunningType RunAs { get; private set; }

        public NodeType NodeType { get; private set; }

        public bool Remains { get; private set; }

        public bool Configure { get; private set; }

        public bool AutoRecovery { get; private set; }

        public void Init()
        {
            // GetCommandLineArgs includes the executable path as its first element, which does not
            // match any key.
            string[] arguments = Environment.GetCommandLineArgs();
            var bitrixParameterExist = arguments.Contains(BitrixKey, StringComparer.InvariantCultureIgnoreCase);
            var masterParameterExist = arguments.Contains(MasterKey, StringComparer.InvariantCultureIgnoreCase);
            var slaveParameterExist = arguments.Contains(SlaveKey, StringComparer.InvariantCultureIgnoreCase);
            // These three switches are set before validation, so they keep their values even when
            // Init throws below.
            Remains = arguments.Contains(RemainsKey, StringComparer.InvariantCultureIgnoreCase);
            AutoRecovery = arguments.Contains(AutoRecoveryKey, StringComparer.InvariantCultureIgnoreCase);
            Configure = arguments.Contains(ConfigureKey, StringComparer.InvariantCultureIgnoreCase);

            if (!masterParameterExist && !slaveParameterExist && !bitrixParameterExist)
            {
                throw new InvalidOperationException("Необходимо указать один из параметров \\master или \\slave (можно указать оба). Или \\bitrix");
            }

            // Master is assigned and the other roles are ORed in. So "\slave \bitrix" gives
            // Slave|Bitrix, and "\Master \Slave" gives Master|Slave.
            if (masterParameterExist)
            {
                NodeType = NodeType.Master;
            }

            if (slaveParameterExist)
            {
                NodeType |= NodeType.Slave;
            }

            if (bitrixParameterExist)
            {
                NodeType |= NodeType.Bitrix;
            }

            var consoleParameterExist = arguments.Contains(ConsoleKey, StringComparer.InvariantCultureIgnoreCase);
            var serviceParameterExist = arguments.Contains(ServiceKey, StringComparer.InvariantCultureIgnoreCase);

            // Giving both \console and \service throws. \service alone selects Service, and
            // anything else, including neither key, falls through to Console.
            if (consoleParameterExist)
            {
                if (serviceParameterExist)
                {
                    throw new InvalidOperationException("Необходимо указать один из параметров \\service или \\console (используется по умолчанию).");
                }
            }

            if (serviceParameterExist)
            {
                RunAs = RunningType.Service;
                return;
            }

            RunAs = RunningType.Console;
        }
    }
}
