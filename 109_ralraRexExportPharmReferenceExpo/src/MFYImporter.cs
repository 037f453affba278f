/*
 * Maps each DBF reader row to a new EGK_TO_COD for the base importer, taking ID_EGK from DRUG_ID
 * and DRUG_NAME from DRUG_N_R.
 */
using System;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;
using System.Data.OleDb;
using System.ComponentModel;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    internal class MFYImporter : DbfImporter
    {
        public MFYImporter()
        {
        }
        public MFYImporter(BackgroundWorker worker)
            : base(worker)
        { }

        protected override void ConvertReader(OleDbDataReader reader, out EGK_TO_COD egkToCod)
        {
            egkToCod = new EGK_TO_COD();
            // Convert.ToInt64 throws if DRUG_ID is DBNull or not numeric.
            egkToCod.ID_EGK = Convert.ToInt64(reader["DRUG_ID"]);
            egkToCod.DRUG_NAME = reader["DRUG_N_R"].ToString();
        }
    }
}
