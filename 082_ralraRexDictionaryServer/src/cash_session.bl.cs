/*
 * Part of CASH_SESSION_BL. It gets or opens a special cash session on the server connection and
 * returns that session's global Guid. The constructor creates the CASH_SESSION_DALC that mainDALC
 * exposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Linq;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    public partial class CASH_SESSION_BL : BusinessLogicBase
    {
        private CASH_SESSION_DALC _dalc;

        public Guid CreateOrGetSpecialSessionGuid()
        {
            Guid idCashSessionGlobal;
            int res;
            // получить или создать и открыть служебную смену и вернуть ее уникальный идентификатор
            using (var conn = new System.Data.SqlClient.SqlConnection(MultiServerBL.ServerConnectionString))
            {
                // создает служебную смену
                var sp = new DynamicParameters();
                // The procedure fills these output parameters; this method returns only the
                // session Guid.
                sp.Add("ID_CASH_SESSION_GLOBAL", dbType: DbType.Guid, direction: ParameterDirection.Output);                 
                sp.Add("USER_NUM", dbType: DbType.Int32, direction: ParameterDirection.Output);                 
                sp.Add("ID_USER", dbType: DbType.Guid, direction: ParameterDirection.Output);                 
                // The first result row holds a status code. First throws if the procedure returns
                // no rows.
                res =
                    conn.Query<int>("USP_GET_OR_OPEN_SPECIAL_CASH_SESSION", sp, commandType: CommandType.StoredProcedure).First();                
                // Any nonzero status throws before the output Guid is read.
                if (res != 0)
                {
                     throw new ApplicationException("Ошибка открытия/создания служебной смены");
                }
                // The output values are available here because Query has already read all rows,
                // since Dapper buffers by default.
                idCashSessionGlobal = sp.Get<Guid>("ID_CASH_SESSION_GLOBAL");
            }
            return idCashSessionGlobal;
        }

        public CASH_SESSION_BL()
        {
            _dalc = new CASH_SESSION_DALC();
        }

        public override DALCBase mainDALC
        {
            get
            {
                return _dalc;
            }
        }
    }
}
