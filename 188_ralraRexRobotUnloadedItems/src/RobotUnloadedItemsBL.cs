/*
 * Runs stored procedures for robot-unloaded items and turns their result rows into
 * ROBOT_UNLOADED_ITEM objects. Item lists go to the database as the inner XML of a single @XMLDATA
 * parameter, and the first result table is mapped by GetListFromRows when it has rows.
 * CreateMovement opens the Movement grid form, merges the items into lots, builds a draft MOVEMENT
 * from them, runs a preparation procedure with the new movement's global id and then opens that
 * movement for editing. Delete is the only call here that names ServerType.Local.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.CommonEx;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Movement.Client;
using ralraRex.CommonEx.Base.ObjectController;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.RobotUnloadedItems
{
    class RobotUnloadedItemsBL
    {
        /// <summary>
        /// Sends the row's Id as a BigInt to the delete procedure on the local server; nothing is
        /// returned or checked.
        /// </summary>
        public void Delete(DataRowItem dataRowItem)
        {
            SqlCommand commandForExecution = new SqlCommand("USP_ROBOT_DELETE_FROM_PICKED");
            commandForExecution.Parameters.Add(new SqlParameter("@ID", SqlDbType.BigInt)).Value = dataRowItem.Id;
            commandForExecution.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref commandForExecution, ServerType.Local);
        }

        /// <summary>
        /// Serializes the whole document, not just its items, and passes the inner XML to the save
        /// procedure.
        /// </summary>
        internal void Save(ROBOT_UNLOADED unloaded)
        {
            SqlCommand commandForExecution = new SqlCommand("USP_ROBOT_UNLOAD_SAVE");
            commandForExecution.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.Xml)).Value = ObjectXmlSerializer.ToXml(unloaded).InnerXml;
            commandForExecution.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref commandForExecution);
        }

        /// <summary>
        /// Builds stub items that carry only ID_LOT, taken from each row's Id, and lets the list
        /// overload ask the database for the other fields.
        /// </summary>
        public List<ROBOT_UNLOADED_ITEM> LoadItems(List<DataRowItem> rows)
        {
            List<ROBOT_UNLOADED_ITEM> list = new List<ROBOT_UNLOADED_ITEM>();
            foreach(var row in rows)
            {
                var unloadItem = new ROBOT_UNLOADED_ITEM();
                unloadItem.ID_LOT = row.Id;
                list.Add(unloadItem);
            }
            return LoadItems(list);
        }
        /// <summary>
        /// Returns an empty list, never null, when the procedure gives no table or an empty first
        /// table.
        /// </summary>
        public List<ROBOT_UNLOADED_ITEM> LoadItems(List<ROBOT_UNLOADED_ITEM> lotsList)
        {
            List<ROBOT_UNLOADED_ITEM> list = new List<ROBOT_UNLOADED_ITEM>();
            SqlCommand commandForExecution = new SqlCommand("USP_ROBOT_GET_ITEM_TO_UNLOAD");
            commandForExecution.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.Xml)).Value = ObjectXmlSerializer.ToXml(lotsList, "ITEM").InnerXml;
            commandForExecution.CommandType = CommandType.StoredProcedure;
            var data = MultiServerBL.RunSqlCommand(ref commandForExecution);
            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                list = GetListFromRows(data.Tables[0].Rows);
            }
            return list;
        }

        /// <summary>
        /// Reads ID_LOT and ID from each selected grid row, so both columns must exist in the
        /// grid's rows and convert to integers.
        /// </summary>
        public List<ROBOT_UNLOADED_ITEM> GetUnloadedItems(List<DataRow> rows)
        {
            List<ROBOT_UNLOADED_ITEM> list = new List<ROBOT_UNLOADED_ITEM>();
            foreach (var row in rows)
            {
                var unloadItem = new ROBOT_UNLOADED_ITEM();
                unloadItem.ID_LOT = Convert.ToInt64(row["ID_LOT"]);
                unloadItem.ID = Convert.ToInt32(row["ID"]);
                list.Add(unloadItem);
            }
            // The result is built only from what the procedure returns, so rows it does not return
            // are dropped from the output.
            List<ROBOT_UNLOADED_ITEM> outList = new List<ROBOT_UNLOADED_ITEM>();
            SqlCommand commandForExecution = new SqlCommand("USP_ROBOT_GET_UNLOADED_ITEMS");
            commandForExecution.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.Xml)).Value = ObjectXmlSerializer.ToXml(list, "ITEM").InnerXml;
            commandForExecution.CommandType = CommandType.StoredProcedure;
            var data = MultiServerBL.RunSqlCommand(ref commandForExecution);
            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                outList = GetListFromRows(data.Tables[0].Rows);
                // QUANTITY keeps the quantity as loaded, so the stock check in
                // InvalidQtyValidationError can subtract it. For example, with UNLOAD_QUANTITY 3
                // loaded, UNLOAD_ALL_QUANTITY 5 and ACCESSIBLE 6, editing the quantity to 4 gives
                // 4+5-3=6, which passes, while 5 gives 7, which fails.
                outList.ForEach(item => item.QUANTITY = item.UNLOAD_QUANTITY);
            }
            return outList;
        }


        /// <summary>
        /// Only ID, ID_LOT_GLOBAL, UNLOAD_QUANTITY and UNLOAD_ALL_QUANTITY tolerate DBNull,
        /// defaulting to 0 or Guid.Empty. Convert.ToString turns DBNull into an empty string, while
        /// the other Int64 and decimal conversions throw on DBNull.
        /// </summary>
        List<ROBOT_UNLOADED_ITEM> GetListFromRows(DataRowCollection rows)
        {
            List<ROBOT_UNLOADED_ITEM> list = new List<ROBOT_UNLOADED_ITEM>();
            foreach (DataRow row in rows)
            {
                var unloadItem = new ROBOT_UNLOADED_ITEM();
                unloadItem.ID = row["ID"] is DBNull ? 0 : Convert.ToInt32(row["ID"]);
                unloadItem.ID_LOT = Convert.ToInt64(row["ID_LOT"]);
                // The direct cast requires the column to hold a Guid value, not a string.
                unloadItem.ID_LOT_GLOBAL = row["ID_LOT_GLOBAL"] is DBNull ? Guid.Empty : (Guid)row["ID_LOT_GLOBAL"];
                unloadItem.GOODS_NAME = Convert.ToString(row["GOODS_NAME"]);
                unloadItem.CODE_AP = Convert.ToString(row["CODE_AP"]);
                unloadItem.ACCESSIBLE = Convert.ToDecimal(row["ACCESSIBLE"]);
                unloadItem.STORE_NAME = Convert.ToString(row["STORE_NAME"]);
                unloadItem.PRICE = Convert.ToDecimal(row["PRICE"]);
                unloadItem.INTERNAL_BARCODE = Convert.ToString(row["INTERNAL_BARCODE"]);
                unloadItem.UNLOAD_QUANTITY = row["UNLOAD_QUANTITY"] is DBNull ? 0 : Convert.ToDecimal(row["UNLOAD_QUANTITY"]);
                unloadItem.UNLOAD_ALL_QUANTITY = row["UNLOAD_ALL_QUANTITY"] is DBNull ? 0 : Convert.ToDecimal(row["UNLOAD_ALL_QUANTITY"]);
                list.Add(unloadItem);
            }
            return list;
        }

        private void PrepareUnloadedToMove(Guid guid, ROBOT_UNLOADED obj)
        {
            SqlCommand commandForExecution = new SqlCommand("USP_ROBOT_PREPARE_UNLOADED_TO_MOVE");
            commandForExecution.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.Xml)).Value = ObjectXmlSerializer.ToXml(obj.Items, "ITEM").InnerXml;
            commandForExecution.Parameters.Add(new SqlParameter("@DOC_GUID", SqlDbType.UniqueIdentifier)).Value = guid;
            commandForExecution.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref commandForExecution);
        }


        /// <summary>
        /// Returns silently, without creating anything, when the Movement form cannot be found
        /// after being opened.
        /// </summary>
        public void CreateMovement(ROBOT_UNLOADED obj)
        {
            var mov = new MOVEMENT();
            // The Movement grid form is opened first because FindChildForm needs it, and its grid
            // is what MovementController is built on.
            AppManager.Execute("Movement", EFormKind.GridForm);
            var formView = AppManager.FindChildForm("Movement") as PluginFormView;
            if (formView == null) 
            {
                return;
            }
            var grid = formView.Grid();
            var movementController = new MovementController(grid);

            List<Lot> movementLots = new List<Lot>();
            // Merges items with the same ID_LOT_GLOBAL into one lot with summed quantity, e.g. two
            // unloads of 3 and 2 from one lot give a single lot with QTY 5. Items whose
            // ID_LOT_GLOBAL is Guid.Empty merge only when their ID_LOT is the same.
            obj.Items.ForEach(item =>
            {

                // Both the first item and any item with no matching lot get a new lot with the
                // item's own values; the split only skips the search while the list is empty.
                if (movementLots.Count > 0)
                {
                    Lot lot = movementLots.Find(l => l.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL
                        && (item.ID_LOT_GLOBAL != Guid.Empty || l.ID_LOT == item.ID_LOT));
                    if (lot != null) 
                    {
                        lot.QTY += item.UNLOAD_QUANTITY;
                        return; 
                    }
                    Lot existingLot = new Lot();
                    existingLot.ID_LOT = item.ID_LOT;
                    existingLot.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                    existingLot.QTY = item.UNLOAD_QUANTITY;
                    movementLots.Add(existingLot);
                }
                else
                {
                    Lot newLot = new Lot();
                    newLot.ID_LOT = item.ID_LOT;
                    newLot.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                    newLot.QTY = item.UNLOAD_QUANTITY;
                    movementLots.Add(newLot);
                }
            });

            MOVEMENT editObject = new MOVEMENT();
            movementLots.ForEach(lot=>
            {
                // Each lot contributes only the first item that MovementController.LoadItems
                // returns for it, so a lot for which that call returns nothing makes the indexing
                // throw.
                editObject.Items.Add(movementController.LoadItems(lot)[0]);
            });
            // The source store comes from the first item only; an empty obj.Items leaves no items
            // here, and this indexing then fails.
            editObject.ID_STORE_FROM = editObject.Items[0].ID_STORE_FROM;
            editObject.DOCUMENT_STATE = new DocumentState(EDocumentState.Draft).Mnemocode;
            // A new global id is created here so that the preparation procedure receives the same
            // id that the new movement carries.
            editObject.ID_MOVEMENT_GLOBAL = Guid.NewGuid();
            editObject.DATE = DateTime.Now;
            // The preparation step runs before the movement is opened for editing and uses obj's
            // original items, not the merged lots.
            PrepareUnloadedToMove(editObject.ID_MOVEMENT_GLOBAL, obj);
            movementController.ObjectEdit(editObject, EEditMode.New);
            // Refreshes the Movement grid after the edit call returns.
            grid.RefreshData();
        }
    }
}
