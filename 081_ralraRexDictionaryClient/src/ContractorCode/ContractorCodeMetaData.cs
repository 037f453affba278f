namespace ralraRex.Dictionary.Client.ContractorCode
{
    /// <summary>
    /// Имена колонок списка кодов контрагента.
    /// </summary>
    public static class ContractorCodeMetaData
    {
        public const string DATE_DELETED = "DATE_DELETED";
    }
}
