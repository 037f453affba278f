/*
 * Provides the delivery-list data access, with each public method opening its own SQL Server
 * connection from the inherited ServerConnectionString and closing it before it returns. Load
 * reads a list header and then its items through two stored procedures, one after the other, on
 * one connection. Save turns any number of lists into a single XML string and sends it to the save
 * procedure in one call. Delete and SendToCourier pass a list id to their procedures. The new list
 * number comes from a scalar SQL function, and courier names come from a reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ralraRex.CommonEx;
using ralraRex.InternetOrderDeliveryList.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrderDeliveryList.BusinessLogic
{
    public class InternetOrderDeliveryListBl:MultiServerBL
    {
        /// <summary>
        /// Returns null when no header row matches the id, and in that case the items query is
        /// never run.
        /// </summary>
        public INTERNET_ORDER_DELIVERY_LIST Load(Guid deliveryListId)
        {
            INTERNET_ORDER_DELIVERY_LIST deliveryList = null;

            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand("PL_INTERNET_ORDER_DELIVERY_LIST",connection)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    command.Parameters.AddWithValue("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL",deliveryListId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        DataTable tblDeliveryList = new DataTable();
                        // Loading the reader into a DataTable reads it to the end, and the using
                        // block closes it before the items command runs on the same connection;
                        // without multiple active result sets, a second ExecuteReader on a
                        // connection with an open reader throws.
                        tblDeliveryList.Load(reader);

                        // FirstOrDefault keeps only the first mapped row and yields null on an
                        // empty result, so any extra header rows are ignored.
                        deliveryList = new SqlLoaderEx<INTERNET_ORDER_DELIVERY_LIST>().GetList(tblDeliveryList).FirstOrDefault();

                    }
                }

                if (deliveryList != null)
                {
                    using (SqlCommand command = new SqlCommand("PL_INTERNET_ORDER_DELIVERY_LIST_ITEM", connection)
                    {
                        CommandType = CommandType.StoredProcedure
                    })
                    {
                        command.Parameters.AddWithValue("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL", deliveryListId);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            DataTable tblDeliveryListItem = new DataTable();
                            tblDeliveryListItem.Load(reader);

                            List<INTERNET_ORDER_DELIVERY_LIST_ITEM> items = new SqlLoaderEx<INTERNET_ORDER_DELIVERY_LIST_ITEM>().GetList(tblDeliveryListItem);

                            // The loaded rows are appended to the list's Items, after anything
                            // already in that collection.
                            deliveryList.Items.AddRange(items);
                        }
                    }
                }
            }

            return deliveryList;
        }


        public void Save(INTERNET_ORDER_DELIVERY_LIST deliveryList)
        {
            // Wraps the single list so that both overloads build the same XML envelope and make
            // one database call.
            Save(new List<INTERNET_ORDER_DELIVERY_LIST>{deliveryList});
        }

        /// <summary>
        /// The payload is "&lt;XML&gt;" followed by each list's ToXml text, joined in enumeration
        /// order, then "&lt;/XML&gt;"; two lists give "&lt;XML&gt;" + x1 + x2 + "&lt;/XML&gt;". An
        /// empty sequence still sends "&lt;XML&gt;&lt;/XML&gt;" to the procedure.
        /// </summary>
        public void Save(IEnumerable<INTERNET_ORDER_DELIVERY_LIST> deliveryList)
        {
            StringBuilder sb = new StringBuilder();
           
            sb.Append("<XML>");

            foreach (INTERNET_ORDER_DELIVERY_LIST deliveryListItem in deliveryList)
            {
                sb.Append(deliveryListItem.ToXml());
            }

            sb.Append("</XML>");

            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                using (SqlCommand command = new SqlCommand("USP_INTERNET_ORDER_DELIVERY_LIST_SAVE",connection)
                {
                    CommandType=CommandType.StoredProcedure
                })
                {
                    command.Parameters.AddWithValue("XML_DATA", sb.ToString());
                    // The connection is opened only after the payload and the command are built,
                    // so a failure in ToXml never opens a connection.
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }

        }

        public void Delete(Guid deliveryListId)
        {
            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand("USP_INTERNET_ORDER_DELIVERY_LIST_DELETE", connection)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    command.Parameters.AddWithValue("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL", deliveryListId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void SendToCourier(Guid deliveryListId)
        {
            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand("USP_INTERNET_ORDER_DELIVERY_LIST_SEND", connection)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    command.Parameters.AddWithValue("ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL", deliveryListId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public long GetNewDeliveryListNumber()
        {
            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                connection.Open();

                // Runs as plain text (the default CommandType) because it selects from a scalar
                // function rather than calling a procedure.
                using (SqlCommand command = new SqlCommand("SELECT DBO.FN_INTERNET_ORDER_DELIVERY_LIST_GENERATE_NEW_NUM()", connection))
                {
                    // The unboxing cast needs the function to return a bigint; a NULL result
                    // (DBNull) or any other numeric type throws InvalidCastException.
                    return (long) command.ExecuteScalar();
                }
            }
        }

        public List<string> GetCourierNames()
        {
            List<string> names = new List<string>();
            
            using (SqlConnection connection = new SqlConnection(ServerConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand("USP_GET_COURIER_NAMES",connection)
                {
                    CommandType=CommandType.StoredProcedure
                })
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // The column position is looked up once before the loop, and it throws if
                        // the result set has no COURIER_NAME column.
                        int colName = reader.GetOrdinal("COURIER_NAME");

                        while (reader.Read())
                        {
                            // GetString throws on a NULL name, so every returned row needs a
                            // value.
                            names.Add(reader.GetString(colName));
                        }
                    }
                }
            }

            return names;
        }
    }
}
