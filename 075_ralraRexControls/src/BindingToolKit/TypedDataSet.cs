using System.Data;

namespace BindingToolKit
{
    /// <summary>
    /// Типизированный набор данных, который получают компоненты ITypedDataSetComponent.
    /// </summary>
    public class TypedDataSet : DataSet
    {
    }
}
