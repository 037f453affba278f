namespace ralraRex.ExpandedRangeImport.Client.Controls
{
    /// <summary>
    /// Фильтр списка "Вещества" по колонкам NAME и NAME_LAT.
    /// </summary>
    public class InnInnerFilterUserControl : FilterUserControl
    {
        protected override string[] FilterColumns
        {
            get { return new[] { "NAME", "NAME_LAT" }; }
        }
    }
}
