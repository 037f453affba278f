using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие таблицы, которое принимает параметр вызова (например, ячейку, по которой
    /// щёлкнули).
    /// </summary>
    public interface IPluginGridActionEx : IPluginGridAction
    {
        void Execute(IGridController gridController, DataRow row, GridActionParameter param);
    }
}
