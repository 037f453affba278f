/*
 * Turns task execution errors into one XML string and stores it through a stored procedure, using
 * the connection string of the DataService_BL created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Common.Logging;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Common {
	public class UPDATE_SERVER_BL {
		private readonly DataService_BL _bl;

		public UPDATE_SERVER_BL() {
			_bl = new DataService_BL();
		}

		public UPDATE_SERVER_BL(string connectionString) {
			_bl = new DataService_BL(connectionString);
		}

		/// <summary>
		/// Builds an XML root with one ITEM child per error, each filled by
		/// TASK_EXECUTION_ERROR.ToXml. An empty list gives only the root, and a null element throws
		/// NullReferenceException.
		/// </summary>
		public static string GetErrorsAsXml(IList<TASK_EXECUTION_ERROR> taskExecutionErrors) {
			if (taskExecutionErrors == null) {
				throw new ArgumentNullException("taskExecutionErrors");
			}

			var doc = new XmlDocument();
			XmlNode root = Utils.AddNode(doc, "XML", (string)null);
			foreach (TASK_EXECUTION_ERROR taskExecutionError in taskExecutionErrors) {
				taskExecutionError.ToXml(doc, Utils.AddNode(root, "ITEM"));
			}
			return doc.InnerXml;
		}

		public static string GetErrorAsXml(TASK_EXECUTION_ERROR taskExecutionError) {
			if (taskExecutionError == null) {
				throw new ArgumentNullException("taskExecutionError");
			}

			return GetErrorsAsXml(new[] { taskExecutionError });
		}

		/// <summary>
		/// The connection is opened before the XML is built, so a null argument throws
		/// ArgumentNullException from GetErrorAsXml after the open; the using block still disposes
		/// the connection. The command timeout is 600 seconds.
		/// </summary>
		public void Save(TASK_EXECUTION_ERROR taskExecutionError) {
			using (var conn = new SqlConnection(_bl.ConnectionString)) {
				conn.Open();
				using (var cmd = new SqlCommand("USP_TASK_EXECUTION_ERROR_SAVE", conn)) {
					cmd.CommandTimeout = 600;
					cmd.CommandType = CommandType.StoredProcedure;

					var xml = GetErrorAsXml(taskExecutionError);
					cmd.Parameters.Add("@XML_DATA", SqlDbType.Xml).Value = xml;
					
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
