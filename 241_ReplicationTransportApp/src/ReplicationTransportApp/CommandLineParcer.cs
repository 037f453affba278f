/*
 * Parses the process command line once, in the static constructor, into read-only flags for help,
 * import, export and delete plus one global-code string; the first access to any member of the
 * class triggers that parse.
 */
using System;
using NDesk.Options;

namespace ReplicationTransportApp
{
    public static class CommandLineParcer
    {
        public static OptionSet P { get; private set; }

        public static bool IsHelp { get; private set; }

        public static bool IsImport { get; private set; }

        public static bool IsExport { get; private set; }

        public static bool IsDelete { get; private set; }

        public static string GlobalCodes { get; private set; }

        static CommandLineParcer()
        {
            IsHelp = false;
            IsImport = false;
            IsExport = false;
            IsDelete = false;

            // Each flag becomes true when its option appears; GlobalCodeList and GlobalCodes both
            // write GlobalCodes, so the last one given wins.
            P = new OptionSet() {
                { "h|?|help",
                  "Показать параметры командной строки",
                     v => IsHelp = v != null },

                { "Import",
                  "Загрузка из глобального хранилища в локальное",
                     v => IsImport = v != null },

                { "Export",
                  "Выгрузка из локального хранилища в глобальное",
                     v => IsExport = v != null },

                { "Delete",
                  "Удаление в глобальном хранишище",
                     v => IsDelete = v != null },

                { "GlobalCodeList=",
                  "Удаление в глобальном хранишище",
                     v => GlobalCodes = v },

                { "GlobalCodes=",
                  "Удаление в глобальном хранишище",
                     v => GlobalCodes = v },
            };
            // GetCommandLineArgs puts the executable path first; Parse returns it and any other
            // unrecognized arguments, and that list is discarded.
            P.Parse(Environment.GetCommandLineArgs());
        }
    }
}
