namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Отчёт, выгружаемый в файл и отправляемый в ЭДО
    /// </summary>
    public class Report<T>
    {
        public Report(T reportEntity, string name, string reportFormat, string defaultParameters)
        {
            ReportEntity = reportEntity;
            Name = name;
            ReportFormat = reportFormat;
            DefaultParameters = defaultParameters;
        }

        public T ReportEntity { get; private set; }
        public string Name { get; private set; }
        public string ReportFormat { get; private set; }
        public string DefaultParameters { get; private set; }

        /// <summary>
        ///     Имя файла выгрузки: имя отчёта с расширением формата
        /// </summary>
        public string NameWithExtension
        {
            get { return string.IsNullOrEmpty(ReportFormat) ? Name : Name + "." + ReportFormat.ToLowerInvariant(); }
        }
    }
}
