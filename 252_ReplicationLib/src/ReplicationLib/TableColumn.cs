namespace ReplicationLib
{
    /// <summary>
    /// Столбец таблицы базы, как его описывает INFORMATION_SCHEMA.COLUMNS (SqlServer.GetColumns).
    /// </summary>
    public class TableColumn
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public int Length { get; set; }

        public int Scale { get; set; }

        public bool AllowNull { get; set; }
    }
}
