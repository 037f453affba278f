/*
 * Imports codes of external reference systems inside one transaction that the caller controls.
 * Prepare must run first: it opens a connection and starts the transaction. DeleteCodes and
 * SaveCodes then run on that transaction, and Commit or Rollback ends it and disposes the
 * connection. SaveCodes sends codes to the save procedure in XML packets of 30 while a progress
 * dialog shows the count. An error from a packet stops the loop and is rethrown after the dialog
 * returns, which leaves the rollback to the caller. GetList does not use the transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ExtRefSystemExport.BusinessObjects;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Server;

namespace ExtRefSystemExport.Server
{
    public class EXT_REF_SYSTEM_CODES_BL
    {
        private DataService_BL bl;
        private SqlLoader<EXT_REF_SYSTEM_CODES> loader;
        
        /// <summary>
        /// Set by Prepare and cleared by Commit or Rollback; SavePacket and DeleteCodes use its
        /// connection, so Prepare must run before them.
        /// </summary>
        private SqlTransaction tran;

        public EXT_REF_SYSTEM_CODES_BL()
        {
            this.bl = new DataService_BL();
            this.loader = new SqlLoader<EXT_REF_SYSTEM_CODES>();
        }

        public void Prepare()
        {
            SqlConnection conn = new SqlConnection(bl.ConnectionString);
            conn.Open();
            tran = conn.BeginTransaction();
        }

        public void Commit()
        {
            // The connection is taken before committing, since SqlTransaction.Connection returns
            // null once the transaction is committed.
            SqlConnection conn = tran.Connection;
            tran.Commit();
            tran = null;
            conn.Dispose();
        }

        public void Rollback()
        {
            // Does nothing when no transaction is open, so it can follow Commit or a Prepare that
            // failed.
            if (tran != null && tran.Connection != null)
            {
                SqlConnection conn = tran.Connection;
                tran.Rollback();
                tran = null;
                conn.Dispose();
            }
        }

        public void SaveCodes(List<EXT_REF_SYSTEM_CODES> codes)
        {
            Exception error = null;
            // A null list returns at once, without showing the dialog.
            if (codes == null)
                return;

            using (ProgressDialog dlg = new ProgressDialog())
            {
                dlg.Init("Импорт кодов", true, true);

                dlg.DoWork += delegate(object sender, DoWorkEventArgs e)
                {
                    BackgroundWorker bw = (BackgroundWorker)sender;

                    long total = codes.Count;
                    System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                    System.Xml.XmlNode root = xml.AddNode("XML");
                    long count = 0;

                    foreach (EXT_REF_SYSTEM_CODES code in codes)
                    {
                        System.Xml.XmlNode node = root.AddNode("CODE");
                        code.ToXml(node);
                        count++;
                        // A packet goes every 30 codes and at the last index, so 65 codes are sent
                        // as 30, 30 and 5.
                        if (count % 30 == 0 || codes.IndexOf(code) == total - 1)
                        {
                            try
                            {
                                SavePacket(xml.InnerXml);
                            }
                            catch(Exception ex)
                            {
                                // The exception arises on the worker thread, so it is kept here;
                                // return ends the worker, and later codes are not sent.
                                error = ex;
                                return;
                            }
                            // Clearing the root keeps each packet to the codes added since the
                            // previous send.
                            root.RemoveAll();
                            bw.ReportProgress(ProgressDialog.GetPercent(count, total), "Импорт кодов: (" + count + "/" + total + ")");
                        }
                    }
                };
                dlg.ShowDialog();

                // Rethrown on the calling thread; packets already sent stay in the open
                // transaction until Commit or Rollback.
                if (error != null)
                    throw error;
            }
        }

        private void SavePacket(string xml)
        {
            // The command needs the transaction set, because SqlClient rejects a command on a
            // connection that has a pending local transaction.
            using (SqlCommandEx cmd = new SqlCommandEx("USP_EXT_REF_SYSTEM_CODES_SAVE", tran.Connection))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.SqlCommand.Transaction = tran;
                cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xml;
                cmd.ExecuteNonQuery();
            }
        }

        public List<EXT_REF_SYSTEM_CODES> GetList(Guid system, DictType type)
        {
            // The dictionary type is passed by name, and GenericCollectionDataLoader turns the
            // result rows into the list.
            return CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_CODES_LOAD",
                        CustomDataService.CreateNullableSqlParameter("@ID_EXT_REF_SYSTEM", SqlDbType.UniqueIdentifier, system),
                        CustomDataService.CreateNullableSqlParameter("@DICT_TYPE", SqlDbType.VarChar, type.ToString())).
                AsCustomDataServiceReader<GenericCollectionDataLoader<EXT_REF_SYSTEM_CODES>>().Collection;
        }

        public void DeleteCodes(Guid system, DictType type)
        {
            // Runs inside the open transaction, so a later Rollback restores the deleted codes.
            using (SqlCommandEx cmd = new SqlCommandEx("USP_EXT_REF_SYSTEM_CODES_DEL", tran.Connection))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.SqlCommand.Transaction = tran;
                cmd.Parameters.Add("@ID_EXT_REF_SYSTEM", SqlDbType.UniqueIdentifier).Value = system;
                cmd.Parameters.Add("@DICT_TYPE", SqlDbType.VarChar).Value = type;
                cmd.ExecuteNonQuery();
            }
        }
        
    }
}
