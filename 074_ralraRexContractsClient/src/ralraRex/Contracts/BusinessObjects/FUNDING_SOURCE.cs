/*
 * A read-only pair of a mnemonic code and a description. FromDataReader fills both from the
 * reader's current row, and they stay null until that method runs.
 */
using ralraRex.MetaData.Core;
using System.Data.SqlClient;

namespace ralraRex.Contracts.BusinessObjects
{
    public class FUNDING_SOURCE
    {
        private string mnemocode;
        public string MNEMOCODE
        {
            get { return mnemocode; }
        }

        private string description;
        public string DESCRIPTION
        {
            get { return description; }
        }

        public void FromDataReader(SqlDataReader reader)
        {
            // Values are read by column name, so the query must return the MNEMOCODE and
            // DESCRIPTION columns.
            mnemocode = Utils.GetString(reader["MNEMOCODE"]);
            description = Utils.GetString(reader["DESCRIPTION"]);
        }
    }
}
