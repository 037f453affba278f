using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Раскраска отдельных ячеек таблицы.
    /// </summary>
    public interface ICellStyle
    {
        void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e);
    }
}
