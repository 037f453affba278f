namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Отчёт, который хранит свои процедуры в себе и создаёт их в базе перед работой.
    /// </summary>
    public interface IExternalReportWithEmbeddedStoredProc
    {
        void CreateStoredProcs(string connectionString);
    }
}
