using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Программы дисконтирования в БД кассы (таблица DISCOUNT2_PROGRAM).
    /// </summary>
    public class ARM_DISCOUNT2_PROGRAM_BL
    {
        /// <summary>Программы с данными глобальными идентификаторами; onlyEnabled — только включённые.</summary>
        public List<ARM_DISCOUNT2_PROGRAM> List(List<Guid> idDiscount2ProgramGlobalList, bool onlyEnabled)
        {
            if (idDiscount2ProgramGlobalList == null || idDiscount2ProgramGlobalList.Count == 0)
                return new List<ARM_DISCOUNT2_PROGRAM>();
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                return connection.Query<ARM_DISCOUNT2_PROGRAM>(
                    "SELECT * FROM DISCOUNT2_PROGRAM WHERE ID_DISCOUNT2_PROGRAM_GLOBAL IN @ids" + (onlyEnabled ? " AND IS_ENABLED = 1" : string.Empty),
                    new { ids = idDiscount2ProgramGlobalList }).ToList();
        }
    }
}
