/*
 * Reuses the DBF loader but reads names from DRUG_N_R and reports itself as DBFMDV; both fields
 * are overwritten after the base constructor sets them.
 */
namespace ExtRefSystemExport.Client.Loaders
{
    using System;
    using ExtRefSystemExport.BusinessObjects;

    public class DbfMDVCodeLoader : DbfCodeLoader
    {
        public DbfMDVCodeLoader(DictType type, Guid idExtRefSystem)
            : base(type, idExtRefSystem)
        {
            selectCommand = "SELECT DRUG_ID AS CODE, DRUG_N_R AS NAME FROM [{0}]";
            importerType = ImporterType.DBFMDV;
        }
    }
}
