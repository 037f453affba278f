namespace ralraRex.StockRobot.Newico
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using ralraRex.CommonEx;
    using ralraRex.MetaData.Server;
    using ralraRex.StockRobot.Common.Interfaces;
    using ralraRex.StockRobot.Newico.Messages;
    using ralraRex.StockRobot.Utils;

    public class NewicoDeviceBL
    {
        /// <summary>
        /// Saves the packs the robot gave out for a document (the answer message as sent and the
        /// ordered lots under ORDER) and returns the lots written off for them.
        /// </summary>
        public static List<ROBOT_LOT> SavePickedOrders(AMessage aMessage, IList<ILot> lots, Guid idDocument)
        {
            string sMessage = NewicoSerialization.Serialize(aMessage);
            string sOrders = ObjectXmlSerializer.ToXml(lots, "ORDER").InnerXml;

            SqlCommand cmd = new SqlCommand("USP_ROBOT_NEWICO_SAVE_PICKED_ORDERS");
            cmd.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText)).Value = sMessage;
            cmd.Parameters.Add(new SqlParameter("@ORDERS", SqlDbType.NText)).Value = sOrders;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idDocument;
            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Regional);

            return ds.Tables.Count > 0 ? new SqlLoader<ROBOT_LOT>().GetList(ds.Tables[0]) : new List<ROBOT_LOT>();
        }
    }
}
