/*
 * Parses the process command line once, in the static constructor, into three boolean switches:
 * help, nolock and nocollapse. The receiver then reads these switches. The OptionSet P is kept so
 * the help text can be printed from the same definitions.
 */
using System;
using System.Collections.Generic;
using NDesk.Options;

namespace ralraRex.Replication.Receiver
{
    static class CommandLineParcer
    {
        public static OptionSet P { get; private set; }

        public static List<string> ExtraParam { get; private set; }

        public static bool IsHelp { get; private set; }

        public static bool IsNolock { get; private set; }

        public static bool IsNocollapse { get; private set; }

        static CommandLineParcer()
        {
            IsHelp = false;
            IsNolock = false;
            IsNocollapse = false;
            P = new OptionSet();
            // NDesk passes a non-null value when the flag is present, so the switch becomes true;
            // if the flag is absent it keeps the false set above.
            P.Add("h|?|help", "Показать параметры командной строки", v => IsHelp = v != null);
            P.Add("nolock", "Запуск без наложения блокировки", v => IsNolock = v != null);
            P.Add("nocollapse", "Запуск без сверки ЕС", v => IsNocollapse = v != null);
            // The array from GetCommandLineArgs starts with the executable path. Parse returns
            // whatever it did not match, and that result is discarded here.
            P.Parse(Environment.GetCommandLineArgs());
        }
    }
}
