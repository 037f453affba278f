/*
 * Loads and saves the bindings between dictionary entries (ID_DICT) and codes for one
 * EXT_REF_SYSTEM_BINDS id. Loading runs the load procedure and folds its rows, one per entry and
 * code, into one BIND_DESCRIPTION_ITEM per ID_DICT with its code list. Saving flattens the items
 * back into one row per code. Then a background worker behind a progress dialog deletes the id's
 * stored bindings and sends the new rows to the save procedure in XML packets of 30. A completion
 * message follows when the dialog reports no error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using ExtRefSystemExport.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Server;
using System.Data;

namespace ExtRefSystemExport.Server
{
    public class EXT_REF_SYSTEM_CODE_BINDINGS_BL
    {
        public EXT_REF_SYSTEM_CODE_BINDINGS_BL()
        {
        }

        /// <summary>
        /// Groups rows by ID_DICT: the first row of an entry supplies its name and CUSTOM_DATA, and
        /// later rows add only their codes.
        /// </summary>
        private class CodeBindingsDataLoader : GenericCollectionDataLoader<EXT_REF_SYSTEM_CODE_BINDINGS>
        {
            /// <summary>
            /// Keyed by ID_DICT, so rows of the same entry land in one item.
            /// </summary>
            private readonly Dictionary<long, BIND_DESCRIPTION_ITEM> _bdi;

            public List<BIND_DESCRIPTION_ITEM> List
            {
                get
                {
                    // The list follows the dictionary's enumeration order, which is not guaranteed
                    // to match the row order.
                    return _bdi.Values.ToList();
                }
            }

            public CodeBindingsDataLoader()
            {
                _bdi = new Dictionary<long, BIND_DESCRIPTION_ITEM>();
            }

            #region Overrides of DataLoader<EXT_REF_SYSTEM_CODE_BINDINGS>

            protected override void InternalRead(SqlDataReader reader)
            {
                while (reader.Read())
                {
                    EXT_REF_SYSTEM_CODE_BINDINGS code = this.Create();

                    if (!_bdi.ContainsKey(code.ID_DICT))
                    {
                        BIND_DESCRIPTION_ITEM bdi = new BIND_DESCRIPTION_ITEM(
                            code.ID_DICT,
                            code.NAME,
                            new List<CodeString>());
                        bdi.CustomData = code.CUSTOM_DATA;
                        _bdi.Add(code.ID_DICT, bdi);
                    }

                    // A row with a null or empty CODE only creates the item. For example, rows
                    // (5,'A'), (5,'B'), (7,null) give item 5 with codes A and B, and item 7 with
                    // an empty list.
                    if (!string.IsNullOrEmpty(code.CODE))
                    {
                        _bdi[code.ID_DICT].Codes.Add(new CodeString(code.CODE));
                    }
                }
            }

            #endregion
        }

        public List<BIND_DESCRIPTION_ITEM> GetBindDescriptions(Guid id_ext_ref_system_binds, bool all)
        {
            // The all flag goes to the procedure unchanged as the @ALL bit.
            return CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_CODE_BINDINGS_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID_EXT_REF_SYSTEM_BINDS", SqlDbType.UniqueIdentifier, id_ext_ref_system_binds),
                CustomDataService.CreateNullableSqlParameter("@ALL", SqlDbType.Bit, all)).
                AsCustomDataServiceReader<CodeBindingsDataLoader>().List;
        }

        public void Save(List<BIND_DESCRIPTION_ITEM> dicts, Guid id_ext_ref_system_binds)
        {
            List<EXT_REF_SYSTEM_CODE_BINDINGS> list = new List<EXT_REF_SYSTEM_CODE_BINDINGS>();

            // Items with no codes produce no rows, so after saving they have no bindings for this
            // id; items {5: A, B} and {7: none} give two rows, both with ID_DICT 5.
            foreach (BIND_DESCRIPTION_ITEM bindDescriptionItem in dicts)
                foreach (CodeString code in bindDescriptionItem.Codes)
                {
                    EXT_REF_SYSTEM_CODE_BINDINGS temp = new EXT_REF_SYSTEM_CODE_BINDINGS();
                    temp.CODE = code.Value;
                    temp.ID_DICT = bindDescriptionItem.Id_dict;
                    temp.ID_EXT_REF_SYSTEM_BINDS = id_ext_ref_system_binds;
                    list.Add(temp);
                }

            // Existing bindings are deleted and the new ones saved in one transaction (in the
            // worker below), so a failed save keeps the old ones.
            this.Save(list, id_ext_ref_system_binds);
        }

        /// <summary>
        /// Removes every stored binding for the id; the worker calls it before the first packet.
        /// </summary>
        private void Delete(Guid id_ext_ref_system_binds)
        {
            CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_CODE_BINDINGS_DEL",
                CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, id_ext_ref_system_binds)).
                AsNonQuery();
        }

        /// <summary>
        /// The stored bindings are deleted before any packet is sent, so the new rows replace the
        /// old ones rather than adding to them. An empty list leaves only the delete.
        /// </summary>
        private void Save(List<EXT_REF_SYSTEM_CODE_BINDINGS> binds, Guid id_ext_ref_system_binds)
        {
            using (ProgressDialog dlg = new ProgressDialog())
            {
                dlg.Init("Сохранение сопоставлений", true, true);

                dlg.DoWork += delegate(object sender, DoWorkEventArgs e)
                {
                    BackgroundWorker bw = (BackgroundWorker)sender;

                    System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                    System.Xml.XmlNode root = xml.AddNode("XML");
                    long count = 0;
                    long total = binds.Count;

                    using (CustomDataService session = new CustomDataService())
                    {
                        session.OpenConnection();
                        session.BeginTransaction();
                        this.Delete(id_ext_ref_system_binds);
                        foreach (EXT_REF_SYSTEM_CODE_BINDINGS code in binds)
                        {
                            System.Xml.XmlNode node = root.AddNode("BIND");
                            code.ToXml(node);
                            count++;
                            // Packets go every 30 rows and at the last index, so 31 rows are sent
                            // as 30 and 1.
                            if (count % 30 == 0 || binds.IndexOf(code) == binds.Count - 1)
                            {
                                this.SavePacket(xml.InnerXml, id_ext_ref_system_binds);
                                // Clearing the root keeps each packet to the rows added since the
                                // previous send.
                                root.RemoveAll();
                                bw.ReportProgress(ProgressDialog.GetPercent(count, total), "Сохранение сопоставлений: (" + count + "/" + total + ")");
                            }
                        }
                        session.Commit();
                    }
                };
                dlg.ShowDialog();

                // The message is shown only when dlg.Error is null; this method does not rethrow
                // dlg.Error.
                if (dlg.Error == null)
                {
                    ralraRex.MetaData.Core.Logger.ShowMessage("Сохранение сопоставлений завершено!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void SavePacket(string xml, Guid id_ext_ref_system_binds)
        {
            // The binds id goes as @ID_GLOBAL, the same parameter name that Delete uses.
            CustomDataService.ExecStoredProc("USP_EXT_REF_SYSTEM_CODE_BINDINGS_SAVE",
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, xml),
                CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, id_ext_ref_system_binds)).
                AsNonQuery();
        }
    }
}
