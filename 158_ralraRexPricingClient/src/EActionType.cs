namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// The two XML actions for pricing models: export and import.
    /// </summary>
    public enum EActionType
    {
        /// <summary>
        /// 导出XML
        /// </summary>
        ExportXML,

        /// <summary>
        /// 导入XML
        /// </summary>
        ImportXML
    }
}
