namespace ralraRex.ExpandedRangeImport.Client.Controls
{
    /// <summary>
    /// Фильтр списка "Классификатор АТС" по колонкам NAME и MNEMOCODE.
    /// </summary>
    public class AtcInnerFilterUserControl : FilterUserControl
    {
        protected override string[] FilterColumns
        {
            get { return new[] { "NAME", "MNEMOCODE" }; }
        }
    }
}
