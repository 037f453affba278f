namespace ralraRex.ExpandedRangeImport.Client.Controls
{
    /// <summary>
    /// Фильтр списка "Внешний справочник МНН" по колонкам INNR и INNE.
    /// </summary>
    public class InnOuterFilterUserControl : FilterUserControl
    {
        protected override string[] FilterColumns
        {
            get { return new[] { "INNR", "INNE" }; }
        }
    }
}
