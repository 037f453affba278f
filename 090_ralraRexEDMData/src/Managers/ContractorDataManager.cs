/*
 * Reads contractor data from the CONTRACTOR table: a contractor by global id, the organisation's
 * own contractor and name, and the operator type assigned to a contractor. Each method opens its
 * own connection, runs one Dapper query and disposes the connection before returning.
 * GetOperatorByContractorId calls GetById only to put the contractor's name into the exception it
 * throws when no operator is found.
 */
using System;
using System.Data.SqlClient;
using AutoMapper;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Exceptions;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Models.Converters;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class ContractorDataManager : IContractorDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        public ContractorDataManager()
        {
            connectionStringProvider = ConnectionStringProvider.Current;
        }
        public ContractorDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null) throw new ArgumentNullException(nameof(mapper));
            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
        public Contractor GetById(Guid contractorId)
        {
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                var dto = con.QueryFirstOrDefault<ContractorDto>(@"
                SELECT 
                    ID_CONTRACTOR_GLOBAL AS Id,
                    INN AS Inn,
                    KPP AS Kpp,
                    NAME AS Name,
                    EDM_EXTERNAL_ID AS ExternalId,
                    EDM_BOX_ID AS BoxId,
                    EDM_DEPARTMENT_ID AS DepartmentId
                FROM 
                    dbo.CONTRACTOR
                WHERE 
                    ID_CONTRACTOR_GLOBAL = @contractorId", new { contractorId });
                // Unwraps AutoMapper's wrapper so that callers get the exception raised inside the
                // mapping itself. If there is no inner exception, the original is rethrown
                // unchanged.
                try
                {
                    return mapper.Map<Contractor>(dto);
                }
                catch (AutoMapperMappingException ex)
                {
                    if (ex.InnerException != null) throw ex.InnerException;
                    throw;
                }
            }
        }

        public Guid GetOwnContractor()
        {
            Guid contractorId;
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // The row is chosen by the database function FN_CONST_CONTRACTOR_SELF. With no
                // match the result is Guid.Empty, not an exception.
                contractorId = con.QueryFirstOrDefault<Guid>(@"SELECT TOP 1 ID_CONTRACTOR_GLOBAL FROM dbo.CONTRACTOR WHERE ID_CONTRACTOR = dbo.FN_CONST_CONTRACTOR_SELF()");
            }
            return contractorId;
        }

        public string GetOwnContractorFullName()
        {
            string name;
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Returns null when no matching row exists.
                name = con.QueryFirstOrDefault<string>(@"SELECT TOP 1 FULL_NAME FROM dbo.CONTRACTOR WHERE ID_CONTRACTOR = dbo.FN_CONST_CONTRACTOR_SELF()");
            }
            return name;
        }

        
        
        public Operator GetOperatorByContractorId(Guid contractorId, DateTime? documentDate)
        {
            // A missing date or DateTime.MinValue is treated as today, so the start-date filter
            // below always compares against a real date.
            if (!documentDate.HasValue || documentDate == DateTime.MinValue)
                documentDate = DateTime.Today;
            
            int operator_type;
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Only rows whose EDM_START_DATE is on or before the document date qualify. When
                // no row matches, the result is 0, which the check below treats as no operator.
                operator_type = con.QueryFirstOrDefault<int>(@"
                SELECT 
                    EDM_OPERATOR_TYPE 
                FROM 
                    dbo.CONTRACTOR
                WHERE 
                    ID_CONTRACTOR_GLOBAL = @ContractorId AND
                    EDM_START_DATE <= @Date", new { ContractorId = contractorId, Date = documentDate });
            }
            // Any nonzero value is cast straight to Operator without checking that it is a defined
            // member.
            if (operator_type != 0) return (Operator)operator_type;

            // Looked up only for the name in the message, over a second connection.
            var contractor = GetById(contractorId);
            throw new OperatorNotFoundException($"Не найден активный оператор электронного документооборота для контрагента {contractor.Name}");
        }
    }
}
