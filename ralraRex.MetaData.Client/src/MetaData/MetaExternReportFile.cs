/*
 * Links a report instance found in an assembly file to that file's path and to the report's full
 * type name, which is used as its META_REPORT TYPE_NAME.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Отчёт, найденный в файле сборки отчётов.
    /// </summary>
    public class MetaExternReportFile
    {
        public MetaExternReportFile(IExternalReport report, string source, string typeName)
        {
            Report = report;
            Source = source;
            TypeName = typeName;
        }

        public IExternalReport Report { get; private set; }

        /// <summary>Файл сборки.</summary>
        public string Source { get; private set; }

        public string TypeName { get; private set; }
    }
}
