/*
 * Static helpers that run stored procedures through MultiServerBL.RunSqlCommand with
 * ServerType.LocalAndMaster. The two save methods pass messages and lots as XML text, and the
 * return-info and lot-count methods read a decimal from the @QUANTITY output parameter. No state
 * is shared: each method builds, configures and runs its own SqlCommand, so the methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Consis.Messages;
using ralraRex.StockRobot.Utils;

namespace ralraRex.StockRobot.Consis
{
	public class ConsisDeviceBL
	{
		/// <summary>
		/// Sends two XML payloads: the whole Consis message serialized by ConsisSerialization, and
		/// the InnerXml that ObjectXmlSerializer builds from the lots with the element name
		/// "ORDER".
		/// </summary>
		public static void SavePickedOrders(AMessageConsis aMessage, IList<ILot> lots, Guid idDocument)
		{
			string inputLotInfo = ConsisSerialization.SerializeToXml(aMessage);

			string sOrderMessages = ObjectXmlSerializer.ToXml(lots, "ORDER").InnerXml;
			SqlCommand Cmd = new SqlCommand("USP_ROBOT_DISPENSER_SAVE_PICKED_ORDERS");
			Cmd.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText)).Value = inputLotInfo;
			Cmd.Parameters.Add(new SqlParameter("@ORDERS", SqlDbType.NText)).Value = sOrderMessages;
			Cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idDocument;

			// Without StoredProcedure the command text would be run as plain SQL instead of
			// calling the procedure by name.
			Cmd.CommandType = CommandType.StoredProcedure;
			MultiServerBL.RunSqlCommand(ref Cmd, ServerType.LocalAndMaster);
		}


		/// <summary>
		/// Same pattern as SavePickedOrders, except that there is no message XML and the requester
		/// number goes as an int. The lots are serialized with the element name "ITEM".
		/// </summary>
		public static void SavePickedItems(int requesterNumber, IList<ILot> pickedLots, Guid idDocument)
		{
			string sMessages = ObjectXmlSerializer.ToXml(pickedLots, "ITEM").InnerXml;
			SqlCommand Cmd = new SqlCommand("USP_ROBOT_DISPENSER_SAVE_PICKED_ITEMS");
			Cmd.Parameters.Add(new SqlParameter("@REQUESTER_NUMBER", SqlDbType.Int)).Value = requesterNumber;
			Cmd.Parameters.Add(new SqlParameter("@ITEMS", SqlDbType.NText)).Value = sMessages;
			Cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idDocument;

			Cmd.CommandType = CommandType.StoredProcedure;
			MultiServerBL.RunSqlCommand(ref Cmd, ServerType.LocalAndMaster);
		}


		public static ReturnInfo? GetConsisChequeReturnInfo(long idCheque, string barcode)
		{
			ReturnInfo? retValue = null;

			SqlCommand sqlCmd = new SqlCommand("USP_ROBOT_CONSIS_CHEQUE_RETURN_LOT_INFO");
			sqlCmd.Parameters.Add(new SqlParameter("@ID_CHEQUE", SqlDbType.BigInt)).Value = idCheque;
			sqlCmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode;
			// Precision 18 and scale 6 set the size of the output value, so a quantity such as 1.5
			// comes back with its fractional part.
			var retParam = new SqlParameter("@QUANTITY", SqlDbType.Decimal) { Direction = ParameterDirection.Output, Precision = 18, Scale = 6 };
			sqlCmd.Parameters.Add(retParam);

			sqlCmd.CommandType = CommandType.StoredProcedure;
			MultiServerBL.RunSqlCommand(ref sqlCmd, ServerType.LocalAndMaster);
			// Both a CLR null and DBNull are treated as "no result".
			if (retParam.Value != null && !DBNull.Value.Equals(retParam.Value))
			{
				retValue = new ReturnInfo()
				{
					Quantity = Convert.ToDecimal(retParam.Value)
				};
			}

			return retValue;
		}


		/// <summary>
		/// Same as GetConsisChequeReturnInfo, but the lookup is keyed by an act id instead of a
		/// cheque id.
		/// </summary>
		public static ReturnInfo? GetConsisActReturnInfo(long idAct, string barcode)
		{
			ReturnInfo? retValue = null;

			SqlCommand sqlCmd = new SqlCommand("USP_ROBOT_CONSIS_ACT_RETURN_LOT_INFO");
			sqlCmd.Parameters.Add(new SqlParameter("@ID_ACT", SqlDbType.BigInt)).Value = idAct;
			sqlCmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode;
			var retParam = new SqlParameter("@QUANTITY", SqlDbType.Decimal) { Direction = ParameterDirection.Output, Precision = 18, Scale = 6 };
			sqlCmd.Parameters.Add(retParam);

			sqlCmd.CommandType = CommandType.StoredProcedure;
			MultiServerBL.RunSqlCommand(ref sqlCmd, ServerType.LocalAndMaster);
			if (retParam.Value != null && !DBNull.Value.Equals(retParam.Value))
			{
				retValue = new ReturnInfo()
				{
					Quantity = Convert.ToDecimal(retParam.Value)
				};
			}

			return retValue;
		}


		/// <summary>
		/// Shared worker for the three public GetInputLotsCount* wrappers. Each wrapper fills
		/// exactly one of the three ids and passes null for the other two.
		/// </summary>
		private static decimal GetInputLotsCount(string barcode, long? idMovement, long? idActReturn, long? idCheque)
		{
			SqlCommand Cmd = new SqlCommand("USP_ROBOT_CONSIS_GET_INPUT_LOTS_COUNT")
			{
				CommandType = CommandType.StoredProcedure
			};
			Cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode;
			Cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = idMovement;
			Cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
			Cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
			var retParam = new SqlParameter("@QUANTITY", SqlDbType.Decimal) { Direction = ParameterDirection.Output };
			Cmd.Parameters.Add(retParam);
			MultiServerBL.RunSqlCommand(ref Cmd, ServerType.LocalAndMaster);

			// A missing or NULL output becomes 0, so callers cannot tell "no lots" from "no
			// answer".
			if (retParam.Value == null || DBNull.Value.Equals(retParam.Value))
			{
				return 0;
			}
			else
			{
				return Convert.ToDecimal(retParam.Value);
			}
		}


		/// <summary>
		/// Looks up by act return only; the movement and cheque ids go as null.
		/// </summary>
		public static decimal GetInputLotsCountAct(string barcode, long idActReturn)
		{
			return GetInputLotsCount(barcode, null, idActReturn, null);
		}


		/// <summary>
		/// Looks up by cheque return only; the movement and act ids go as null.
		/// </summary>
		public static decimal GetInputLotsCountCheque(string barcode, long idCheque)
		{
			return GetInputLotsCount(barcode, null, null, idCheque);
		}


		/// <summary>
		/// Looks up by movement only; the act and cheque ids go as null.
		/// </summary>
		public static decimal GetInputLotsCountMovement(string barcode, long idMovement)
		{
			return GetInputLotsCount(barcode, idMovement, null, null);
		}


		/// <summary>
		/// Builds "Z" followed by every numeric character after the first one; the first character
		/// is always dropped. Example: "R12A34" gives "Z1234". An empty or one-character input
		/// gives "Z". Char.IsNumber also accepts non-ASCII numeric characters.
		/// </summary>
		public static string CutCommandBatchNumber(string batchNumber)
		{
			string cut = "Z";
			for (int i = 1; i < batchNumber.Length; i++)
				if (Char.IsNumber(batchNumber[i]))
					cut += batchNumber[i];
			return cut;
		}
	}
}
