namespace ralraRex.Request.Client
{
    /// <summary>
    /// Отбор заявок для выбора в документе: склад и контрагент заявки и те, что исключаются
    /// (0 - без отбора).
    /// </summary>
    public class RequestFilter
    {
        public long IdStore { get; set; }

        public long ExcludeStore { get; set; }

        public long IdContractor { get; set; }

        public long ExcludeContractor { get; set; }
    }
}
