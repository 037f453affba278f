namespace ralraRex.ExpandedRangeImport.Client.Controls
{
    /// <summary>
    /// Фильтр списка "Внешний справочник АТС" по колонкам ATC_NAME и ATC_CODE.
    /// </summary>
    public class AtcOuterFilterUserControl : FilterUserControl
    {
        protected override string[] FilterColumns
        {
            get { return new[] { "ATC_NAME", "ATC_CODE" }; }
        }
    }
}
