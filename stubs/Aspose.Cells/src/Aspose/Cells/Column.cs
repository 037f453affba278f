// Replacement for Aspose.Cells' Column: a column of a sheet by its (zero-based) index.
namespace Aspose.Cells
{
    public class Column
    {
        internal Column(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
