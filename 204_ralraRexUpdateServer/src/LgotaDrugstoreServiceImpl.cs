/*
 * Server-side implementation of ILgotaDrugstoreService, exposed through .NET Remoting with an
 * infinite lease. Each method calls one stored procedure. Loads return XML either through an XML
 * output parameter or as a DataSet's XML. The timestamp setters and the getter share the
 * lgota_recipe_settings key store, writing numbers as plain digit strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Remoting = System.Runtime.Remoting;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer {
	internal class LgotaDrugstoreServiceImpl : MarshalByRefObject, ILgotaDrugstoreService {
		public override object InitializeLifetimeService() {
			return null;
		}

		public string LoadRemain(long ts) {
			var prmTSRem = CustomDataService.CreateSqlParameter("@ts", SqlDbType.BigInt, ts);
			// The output parameter is declared with size Int32.MaxValue so the parameter size does
			// not limit the returned XML.
			var prmResult = new SqlParameter("@result", SqlDbType.Xml, Int32.MaxValue) {
				Direction = ParameterDirection.Output
			};

			CustomDataService.ExecStoredProc("lgota_drugstore_load_remains", prmTSRem, prmResult).AsNonQuery();

			var lRes = prmResult.Value;

			return lRes == null ? null : lRes.ToString();
		}

		public string LoadShipment(long ts) {
			var prmTSRem = CustomDataService.CreateSqlParameter("@ts", SqlDbType.BigInt, ts);
			var prmResult = new SqlParameter("@result", SqlDbType.Xml, Int32.MaxValue) {
				Direction = ParameterDirection.Output
			};

			CustomDataService.ExecStoredProc("lgota_drugstore_load_shipment", prmTSRem, prmResult).AsNonQuery();

			var lRes = prmResult.Value;

			return lRes == null ? null : lRes.ToString();
		}

		public string LoadReplicationInfo() {
			// The procedure's result sets are read into a DataSet and returned as that DataSet's
			// XML text.
			return CustomDataService.ExecStoredProc("lgota_drugstore_load_repl_info").AsDataSet().GetXml();
		}

		/// <summary>
		/// Each store has its own key: idStore 17 with ts 900 writes the value "900" under
		/// "STORE_TS_17".
		/// </summary>
		public void SetRemainStoreTs(long idStore, long ts) {
			CustomDataService.ExecStoredProc("lgota_recipe_settings_set", CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "STORE_TS_" + idStore.ToString("0")), CustomDataService.CreateSqlParameter("@value", SqlDbType.VarChar, ts.ToString("0"))).AsNonQuery();
		}

		public void SaveMedAppointments(string xml) {
			CustomDataService.ExecStoredProc("lgota_drugstore_save_med_appointments", CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, xml)).AsNonQuery();
		}

		public void SaveMedAppointmentOuts(string xml) {
			CustomDataService.ExecStoredProc("lgota_drugstore_save_med_appointment_outs", CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, xml)).AsNonQuery();
		}

		public string LoadMedAppointments() {
			var prmResult = new SqlParameter("@result", SqlDbType.Xml, Int32.MaxValue) {
				Direction = ParameterDirection.Output
			};

			CustomDataService.ExecStoredProc("lgota_drugstore_load_med_appointments", prmResult).AsNonQuery();

			var lRes = prmResult.Value;

			// A database NULL comes back as DBNull.Value, which is mapped to null here rather than
			// turned into a string.
			return (lRes == null || lRes == DBNull.Value) ? null : lRes.ToString();
		}

		public void SetMedAppointmentOutsTs(long ts) {
			CustomDataService.ExecStoredProc("lgota_recipe_settings_set", CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "MED_APPOINTMENT_OUTS_TS"), CustomDataService.CreateSqlParameter("@value", SqlDbType.VarChar, ts.ToString("0"))).AsNonQuery();
		}

		public long GetMedAppointmentsTs() {
			var ts = CustomDataService.ExecStoredProc("lgota_recipe_settings_get", CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "MED_APPOINTMENTS_TS")).AsScalar();
			// A missing or NULL setting reads as 0.
			return (ts == null || ts == DBNull.Value) ? 0 : Utils.GetLong(ts);
		}
	}
}
