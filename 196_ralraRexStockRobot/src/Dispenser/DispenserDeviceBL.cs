/*
 * Stores what the dispenser picked and reads return quantities and input lot counts by calling
 * stored procedures through MultiServerBL.RunSqlCommand with ServerType.Both. The save methods
 * turn a dispenser message and lot lists into XML strings and pass them with the movement's global
 * id. The lookup methods read a single decimal OUTPUT parameter and treat a NULL result as
 * "nothing found". CutCommandBatchNumber normalises a dispenser batch number to the "Z" plus
 * digits form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using ralraRex.CommonEx;
using Common = ralraRex.StockRobot.Common;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Utils;

namespace ralraRex.StockRobot.Dispenser
{
	public class DispenserDeviceBL
	{
        /// <summary>
        /// Prebali XML opisujúci picking na server a na tomto základe vykoná dávkový insert
        /// do tabuľky <see cref="Common.Data.Business.eRobotDisp_PickingHeader">eRobotDisp_PickingHeader</see>
        /// spolu týmto XML.
        /// </summary>
        /// <param name="aMessage">Správa opisujúce picking.</param>
        /// <param name="lots">Výdaj zloženej požiadavky.</param>
        /// <param name="idDocument">GlobalId pohybu.</param>
        public static void SavePickedOrders(Messages.AMessageDispenser aMessage, IList<ILot> lots, Guid idDocument)
        {
            // The whole message goes to the procedure as one XML string, with the picked lots
            // passed separately.
            string sMessage = DispenserSerialization.SerializeToXml(aMessage);
            // Each lot is written under the ORDER name, and only the InnerXml of the result is
            // sent.
            string sOrders = ObjectXmlSerializer.ToXml(lots, "ORDER").InnerXml;

            SqlCommand cmd = new SqlCommand("USP_ROBOT_DISPENSER_SAVE_PICKED_ORDERS");
            cmd.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText));
            cmd.Parameters["@XML"].Value = sMessage;
            cmd.Parameters.Add(new SqlParameter("@ORDERS", SqlDbType.NText));
            cmd.Parameters["@ORDERS"].Value = sOrders;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier));
            cmd.Parameters["@ID_DOCUMENT_GLOBAL"].Value = idDocument;

            cmd.CommandType = CommandType.StoredProcedure;
            // The procedure runs with ServerType.Both, and any output of the command is ignored.
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Both);
        }

        /// <summary>
        /// Prebali XML opisujúci picking na server a na tomto základe vykoná dávkový insert
        /// do tabuľky <see cref="Common.Data.Business.eRobotDisp_PickingDetail">eRobotDisp_PickingDetail</see>
        /// spolu týmto XML.
        /// </summary>
        public static void SavePickedItems(int requesterNumber, IList<ILot> pickedLots, Guid idDocument)
        {
            // Here the lots are written under the ITEM name, which differs from the ORDER name
            // used in SavePickedOrders.
            string sItems = ObjectXmlSerializer.ToXml(pickedLots, "ITEM").InnerXml;

            SqlCommand cmd = new SqlCommand("USP_ROBOT_DISPENSER_SAVE_PICKED_ITEMS");
            cmd.Parameters.Add(new SqlParameter("@REQUESTER_NUMBER", SqlDbType.Int));

            cmd.Parameters["@REQUESTER_NUMBER"].Value = requesterNumber;
            cmd.Parameters.Add(new SqlParameter("@ITEMS", SqlDbType.NText));
            cmd.Parameters["@ITEMS"].Value = sItems;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier));
            cmd.Parameters["@ID_DOCUMENT_GLOBAL"].Value = idDocument;

            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Both);
        }

        /// <summary>
        /// Vráti info o položke dobropisu.
        /// </summary>
        /// <param name="idCheque">Identifikátor dobropisu.</param>
        /// <param name="goodsCode">Kód tovaru.</param>
        public static ReturnInfo? GetDispenserChequeReturnInfo(long idCheque, string goodsCode)
        {
            ReturnInfo? returnInfo = null;
            SqlCommand cmd = new SqlCommand("USP_ROBOT_DISPENSER_CHEQUE_RETURN_LOT_INFO");
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE", SqlDbType.BigInt)).Value = idCheque;
            cmd.Parameters.Add(new SqlParameter("@GOODS_CODE", SqlDbType.VarChar)).Value = goodsCode;
            // Precision 18 and scale 6 make the output parameter carry up to six decimal places
            // back from the procedure.
            SqlParameter prmQuantity = new SqlParameter("@QUANTITY", SqlDbType.Decimal) { Precision = 18, Scale = 6 };
            prmQuantity.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(prmQuantity);

            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Both);

            // Returns null, not a zero quantity, when the procedure leaves @QUANTITY unset or
            // NULL, so callers can tell "no such item" from "zero".
            if (prmQuantity.Value != null && !DBNull.Value.Equals(prmQuantity.Value))
            {
                returnInfo = new ReturnInfo 
                {
                    GoodsCode = goodsCode,
                    Quantity = Convert.ToDecimal(prmQuantity.Value),
                };
            }
            return returnInfo;
        }

        /// <summary>
        /// Vráti info o položke dobropisu.
        /// </summary>
        /// <param name="idAct">Identifikátor protokolu o vrátení.</param>
        /// <param name="goodsCode">Kód tovaru.</param>
        public static ReturnInfo? GetDispenserActReturnInfo(long idAct, string goodsCode)
        {
            ReturnInfo? returnInfo = null;
            SqlCommand cmd = new SqlCommand("USP_ROBOT_DISPENSER_ACT_RETURN_LOT_INFO");
            cmd.Parameters.Add(new SqlParameter("@ID_ACT", SqlDbType.BigInt)).Value = idAct;
            cmd.Parameters.Add(new SqlParameter("@GOODS_CODE", SqlDbType.VarChar)).Value = goodsCode;
            // Same output shape as the cheque lookup: decimal(18,6).
            SqlParameter prmQuantity = new SqlParameter("@QUANTITY", SqlDbType.Decimal) { Precision = 18, Scale = 6 };
            prmQuantity.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(prmQuantity);

            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Both);

            // A null result means the procedure found no quantity for this act and goods code.
            if (prmQuantity.Value != null && !DBNull.Value.Equals(prmQuantity.Value))
            {
                returnInfo = new ReturnInfo
                {
                    GoodsCode = goodsCode,
                    Quantity = Convert.ToDecimal(prmQuantity.Value),
                };
            }
            return returnInfo;
        }

        /// <summary>
        /// Builds the shared count query for the three public wrappers, which each pass one of
        /// idMovement, idActReturn or idCheque and leave the other two null.
        /// </summary>
        private static decimal GetInputLotsCount(string goodsCode, long? idMovement, long? idActReturn, long? idCheque)
        {
           SqlCommand cmd = new SqlCommand("USP_ROBOT_DISPENSER_GET_INPUT_LOTS_COUNT");
           cmd.CommandType = CommandType.StoredProcedure;
           cmd.Parameters.Add(new SqlParameter("@GOODS_CODE", SqlDbType.VarChar)).Value = goodsCode;
           cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = idMovement;
           cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
           cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
           SqlParameter prmQuantity = new SqlParameter("@QUANTITY", SqlDbType.Decimal);
           prmQuantity.Direction = ParameterDirection.Output;
           cmd.Parameters.Add(prmQuantity);
           MultiServerBL.RunSqlCommand(ref cmd, ServerType.Both);
           // A missing or NULL output becomes 0, so callers never see null here.
           if (prmQuantity.Value == null || DBNull.Value.Equals(prmQuantity.Value))
           {
               return 0;
           }
           return Convert.ToDecimal(prmQuantity.Value);
        }

        /// <summary>
        /// Counts input lots for a returned-goods act (protocol of return).
        /// </summary>
        public static decimal GetInputLotsCountAct(string goodsCode, long idActReturn)
        {
            return GetInputLotsCount(goodsCode, null, idActReturn, null);
        }

        /// <summary>
        /// Counts input lots for a cheque return.
        /// </summary>
        public static decimal GetInputLotsCountCheque(string goodsCode, long idCheque)
        {
            return GetInputLotsCount(goodsCode, null, null, idCheque);
        }

        /// <summary>
        /// Counts input lots for a stock movement.
        /// </summary>
        public static decimal GetInputLotsCountMovement(string goodsCode, long idMovement)
        {
            return GetInputLotsCount(goodsCode, idMovement, null, null);
        }

        /// <summary>
        /// Dispenzér v příkazu picking nebo insert uvádí číslo šarže jako alfanumerický znak Z + min 7 číslic.
        /// V MetaSM je první znak Z prefix pro sárže pro autofill.
        /// </summary>
        /// <param name="batchNumber">Číslo šarže v příkazu dispenzéru</param>
        public static string CutCommandBatchNumber(string batchNumber)
        {
            // The result always starts with "Z", whatever the first character of the input is.
            string strCutBatchNumber = "Z";

            // The loop starts at index 1, so the input's first character is always dropped.
            // Example: "A12B34" gives "Z1234", and "Z0012345" stays "Z0012345". An empty or
            // one-character input gives just "Z". A null input throws on Length.
            for (int i = 1; i < batchNumber.Length; i++)
            {
                // Char.IsNumber also accepts non-ASCII numeric characters, not only 0–9, and any
                // other character is skipped.
                if (Char.IsNumber(batchNumber[i]))
                {
                    strCutBatchNumber += batchNumber[i];
                }
            }

            return strCutBatchNumber;
        }
    }
}
