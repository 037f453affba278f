// Replacement for Aspose.Cells' Row: a row of a sheet by its (zero-based) index.
namespace Aspose.Cells
{
    public class Row
    {
        internal Row(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
