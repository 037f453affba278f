using ralraRex.ARMSearch.Model;

namespace ralraRex.ARMSearch.Interfaces
{
    /// <summary>
    /// Поле объекта, по которому ищет ArmSearcher, и способ сравнения с ним.
    /// </summary>
    public interface ISearchProperty
    {
        SearchType SearchType { get; }

        /// <summary>Текст поля у объекта (null, если объект другого типа или поле пусто).</summary>
        string GetText(object item);
    }
}
