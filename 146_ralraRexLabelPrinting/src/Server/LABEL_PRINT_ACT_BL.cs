using System;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Server
{
    /// <summary>
    /// Reads the print actions (table LABEL_PRINT_ACT) of the scenarios.
    /// </summary>
    public class LABEL_PRINT_ACT_BL
    {
        private readonly SqlLoader<LABEL_PRINT_ACT> loader;

        public LABEL_PRINT_ACT_BL()
            : this(null)
        {
        }

        public LABEL_PRINT_ACT_BL(string connectionString)
        {
            loader = new SqlLoader<LABEL_PRINT_ACT>(new DataService_BL(connectionString));
        }

        /// <summary>
        /// The action of the id; null when there is none.
        /// </summary>
        public LABEL_PRINT_ACT Load(Guid id)
        {
            var list = loader.GetList("SELECT * FROM LABEL_PRINT_ACT WHERE ID_LABEL_PRINT_ACT = {0}", id);
            return list.Count > 0 ? list[0] : null;
        }
    }
}
