// Replacement for Aspose.Cells' SheetType (the kind of a sheet added to a workbook).
namespace Aspose.Cells
{
    public enum SheetType
    {
        Worksheet
    }
}
