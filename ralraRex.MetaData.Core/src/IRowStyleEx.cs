using System.Data;
using System.Drawing;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Раскраска строк с двумя цветами, заданными в настройках таблицы.
    /// </summary>
    public interface IRowStyleEx : IRowStyle
    {
        void SetRowStyle(DataRow row, RowStyleEvent rowStyle, Color color1, Color color2);
    }
}
