/*
 * Loads, saves, deletes and restores employee records, together with their jobs and identity
 * documents, through stored procedures. It also looks up an employee by user id and job names by
 * user number. Load runs a procedure through DataService_BL and maps its result sets by position.
 * Save turns the whole employee graph into one XML document for a single procedure call. The
 * Dapper queries and the save command each open their own SqlConnection from the connection string
 * that DataService_BL exposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;

using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Employee.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

using Dapper;

using ralraRex.MetaData;
using System.Data.Common;

namespace ralraRex.Employee
{
    public class EMPLOYEE_BL
    {
        /// <summary>
        /// Runs the formatted EXEC text and supplies the connection string that every other method
        /// here reuses.
        /// </summary>
        readonly DataService_BL _bl;
        readonly SqlLoader<EMPLOYEE> _loader;

        public EMPLOYEE_BL()
        {
            _bl = new DataService_BL();
            
            _loader = new SqlLoader<EMPLOYEE>();
        }

        /// <summary>
        /// Returns null unless the first result set maps to exactly one employee, so zero or two
        /// rows both give null. isCopy is passed to the procedure as its second argument.
        /// </summary>
        public EMPLOYEE Load(Guid idGlobal, bool isCopy)
        {
            DataSet ds = _bl.Execute(string.Format("EXEC USP_EMPLOYEE_LOAD {0}, {1}",
                 BlUtils.GuidToString(idGlobal), BlUtils.Bool2String(isCopy)));

            if (ds.Tables.Count > 0)
            {
                List<EMPLOYEE> jobs = _loader.GetList(ds.Tables[0]);
                if (jobs.Count == 1)
                {
                    // The second result set fills Jobs and the third fills Docs. If either set is
                    // missing, that list keeps whatever the loaded object already held.
                    if (ds.Tables.Count > 1)
                    {
                        var jl = new SqlLoader<EMPLOYEE_JOB>();
                        jobs[0].Jobs.AddRange(jl.GetList(ds.Tables[1]).ToArray());                        
                    }

                    if (ds.Tables.Count > 2)
                    {
                        var jl = new SqlLoader<IDENTITY_DOC>();
                        jobs[0].Docs.AddRange(jl.GetList(ds.Tables[2]).ToArray());
                    }
                    return jobs[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false when no employee row has this ID_USER. Dapper's QuerySingleOrDefault
        /// throws if more than one row matches. ID_USER is cast to VARCHAR(36) so it comes back as
        /// text.
        /// </summary>
        public bool TryGetEmployeeByIdUser(Guid idUser, out EMPLOYEE emp)
        {
            using (var connection = new SqlConnection(_bl.ConnectionString))
            {
                connection.OpenConnection();

                emp = connection.QuerySingleOrDefault<EMPLOYEE>(@"
SELECT 
    ID_EMPLOYEE,
    LAST_NAME, 
    FIRST_NAME,
    MIDDLE_NAME,
    BIRTHDATE,
    SEX,
    INN,
    ADDRESS_REG,
    ADDRESS,
    SNILS,
    TAB_NUM_1C,
    CODE_1C,
    COMMENT,
    ID_USER = CAST(ID_USER AS VARCHAR(36)),
    DATE_DELETED,
    ID_REPLICATION_NETWORK,
	BARCODE
FROM dbo.EMPLOYEE WHERE ID_USER = @IdUser", new { IdUser = idUser });

                return emp != null;
            }
        }

        public void Save(EMPLOYEE emp)
        {
            var xDoc = GetDocument(emp);
            
            using (var conn = new SqlConnection(_bl.ConnectionString))
            using (var command = new SqlCommandEx("USP_EMPLOYEE_SAVE", conn) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = emp.ID_EMPLOYEE;
                command.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xDoc.InnerXml;

                conn.Open();
                command.ExecuteNonQuery();
            }            
        }

        /// <summary>
        /// Builds the document XML &gt; EMPLOYEE, writes the employee's own fields into it, then
        /// adds JOBS and DOCS children with one JOB or DOC node per item. Empty lists still produce
        /// empty JOBS and DOCS elements.
        /// </summary>
        private XmlDocument GetDocument(EMPLOYEE emp)
        {
            XmlDocument xDoc = new XmlDocument();

            XmlNode xMain = Utils.AddNode(xDoc, "XML");
            XmlNode xProdOrg = Utils.AddNode(xMain, "EMPLOYEE");

            emp.ToXml(xProdOrg);
            XmlNode xJobs = Utils.AddNode(xProdOrg, "JOBS");
            XmlNode xDocs = Utils.AddNode(xProdOrg, "DOCS");

            foreach (var p in emp.Jobs)
            {
                XmlNode xJob = Utils.AddNode(xJobs, "JOB");
                p.ToXml(xJob);
            }

            foreach (var p in emp.Docs)
            {
                XmlNode xDoc1 = Utils.AddNode(xDocs, "DOC");
                p.ToXml(xDoc1);
            }

            return xDoc;
        }

        /// <summary>
        /// Only the row item's Guid is sent. The DataSet that comes back is ignored, in both this
        /// method and Restore.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            _bl.Execute(string.Format("EXEC USP_EMPLOYEE_DEL {0}",  
                BlUtils.GuidToString(item.Guid)));
        }

        public void Restore(DataRowItem item)
        {
            _bl.Execute(string.Format("EXEC USP_EMPLOYEE_RESTORE {0}",
                BlUtils.GuidToString(item.Guid)));
        }

        /// <summary>
        /// Returns distinct pairs of user number and job name. A job link qualifies if it is
        /// undeleted, or if its employee is deleted and the link's deletion date is the latest
        /// among that employee's links. Example: for a deleted employee whose jobs ended on two
        /// dates, only the later-dated jobs are returned.
        /// </summary>
        public List<Tuple<long, string>> GetEmployeeJob(List<long> ids)
        {
            const string Query = @"
    SELECT distinct
		MU.USER_NUM,
		JOB = J.[NAME]
	FROM EMPLOYEE_JOB E
		inner join EMPLOYEE E1 on E.ID_EMPLOYEE = E1.ID_EMPLOYEE
		inner join META_USER MU on E1.ID_USER = MU.ID_USER
		INNER JOIN JOB J ON J.ID_JOB = E.ID_JOB
	WHERE MU.USER_NUM in ({0})
		AND (E.DATE_DELETED IS NULL
				OR E.DATE_DELETED = (
					SELECT MAX(EJ.DATE_DELETED) FROM EMPLOYEE_JOB EJ WHERE EJ.ID_EMPLOYEE = E.ID_EMPLOYEE
							AND EXISTS (SELECT NULL 
										FROM EMPLOYEE E
										WHERE E.ID_EMPLOYEE = EJ.ID_EMPLOYEE
											AND E.DATE_DELETED IS NOT NULL
							)
			)
		)
";
            // The ids are joined with commas straight into the IN list.
            var commandText = string.Format(Query, string.Join(",", ids));

            using (var connection = new SqlConnection(_bl.ConnectionString))
            {
                connection.Open();

                // Each result row becomes a Tuple of USER_NUM and JOB.
                return connection.Query(commandText, (long i, string j) => Tuple.Create(i, j), splitOn: "*").ToList();
            }
        }
    }
}
