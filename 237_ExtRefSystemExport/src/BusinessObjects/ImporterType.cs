/*
 * Lists the importer kinds: DBF, DBFMDV, Manual and EKAT.
 */
namespace ExtRefSystemExport.BusinessObjects
{
    public enum ImporterType
    {
        DBF, DBFMDV, Manual, EKAT
    }
}
