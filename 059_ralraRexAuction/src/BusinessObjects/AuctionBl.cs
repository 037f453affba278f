/*
 * Gives the auction code one access point to the database. Each public method packs its arguments
 * into a SqlParameter array and runs a named stored procedure through CustomDataService. Results
 * are either read back as typed objects through GenericCollectionDataLoader (Single for one row,
 * Collection for a list) or discarded with AsNonQuery. Save methods serialize the object, or a
 * whole list through a helper, to XML and pass it as @XMLDATA. LoadAuction chains two procedure
 * calls, and two methods catch database errors, log them and show a message instead of rethrowing.
 */
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.Auction.BusinessObjects
{
    public class AuctionBl
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the getter first runs.
        /// </summary>
        static AuctionBl _instance = null;
        public static AuctionBl Instance
        {
            get
            {
                // The shared object is created on first read and then reused; the class keeps no
                // other fields, so every caller sees the same stateless object.
                if (_instance == null)
                {
                    _instance = new AuctionBl();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Public, so callers can still create their own instances; with no instance state they
        /// behave exactly like the shared one.
        /// </summary>
        public AuctionBl()
        {
        }

        private List<AUCTION> ListAuctions()
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml, null)
			};
            return CustomDataService.ExecStoredProc("PL_AUCTION", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION>>().Collection;
        }

        public AUCTION LoadAuction(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid),
				CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml, null)
			};
            CustomDataService cusctomDataService = CustomDataService.ExecStoredProc("PL_AUCTION", parameters);
            GenericCollectionDataLoader<AUCTION> reader = cusctomDataService.AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION>>();
            // Single takes one row from the result; the null check below shows it can come back
            // empty when nothing matches the guid.
            AUCTION auction = reader.Single;
            // When no auction is found, the second query is skipped and null is returned to the
            // caller.
            if (auction != null)
            {
                // The second query is keyed by the numeric ID_AUCTION read from the loaded row,
                // not by the guid. Its rows are appended to whatever SpecificationItems already
                // holds.
                auction.SpecificationItems.AddRange(ListAuctionSpecificationItems(auction.ID_AUCTION));
            }
            return auction;
        }

        /// <summary>
        /// The row is identified by item.RowGuid, while its field values travel as the InnerXml of
        /// the serialized object in an NText parameter.
        /// </summary>
        public void SaveAuction(AUCTION item)
        {
            CustomDataService.ExecStoredProc("USP_AUCTION_SAVE", new SqlParameter[] {
				CustomDataService.CreateSqlParameter( "@ID_GLOBAL",SqlDbType.UniqueIdentifier,item.RowGuid)
                , CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
      		} ).AsNonQuery();
        }

        public void DeleteAuction(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			};
            CustomDataService.ExecStoredProc("USP_AUCTION_DELETE", parameters).AsNonQuery();
        }

        /// <summary>
        /// Filters by the numeric auction id; LoadAuction uses this to fill SpecificationItems
        /// after reading the auction row.
        /// </summary>
        public List<AUCTION_SPECIFICATION_ITEM> ListAuctionSpecificationItems(long auctionId)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_AUCTION", SqlDbType.BigInt, auctionId)
			};
            return CustomDataService.ExecStoredProc("PL_AUCTION_SPECIFICATION_ITEM", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_SPECIFICATION_ITEM>>().Collection;
        }

        public AUCTION_SPECIFICATION_ITEM LoadAuctionSpecificationItem(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_SPECIFICATION_ITEM_LOAD", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_SPECIFICATION_ITEM>>().Single;
        }

        /// <summary>
        /// The key comes from ID_AUCTION_SPECIFICATION_ITEM_GLOBAL rather than a RowGuid property,
        /// unlike SaveAuction and SaveAuctionSpecificationSummary.
        /// </summary>
        public void SaveAuctionSpecificationItem(AUCTION_SPECIFICATION_ITEM item)
        {
            CustomDataService.ExecStoredProc("USP_AUCTION_SPECIFICATION_ITEM_SAVE", new SqlParameter[] {
				CustomDataService.CreateSqlParameter( "@ID_GLOBAL",SqlDbType.UniqueIdentifier,item.ID_AUCTION_SPECIFICATION_ITEM_GLOBAL)
                , CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
      		} ).AsNonQuery();
        }

        public AUCTION_GOODS LoadAuctionGoods(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_GOODS_LOAD", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_GOODS>>().Single;
        }

        public void SaveAuctionGoods(List<AUCTION_GOODS> auctionGoodsList)
        {
            CustomDataService.ExecStoredProc("USP_AUCTION_GOODS_SAVE", new SqlParameter[] {
				CustomDataService.CreateSqlParameter( "@ID_GLOBAL",SqlDbType.UniqueIdentifier, null)
                , CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, AUCTION_GOODS_Helper.ToXml(auctionGoodsList))
      		} ).AsNonQuery();
        }

        public void DeleteAuctionGoods(Guid guid)
        {
            // Any exception from the delete is caught here, so the caller gets no exception and
            // cannot tell from the return whether the row was removed.
            try
            {
                SqlParameter[] parameters = new SqlParameter[] {
				    CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			    };
                CustomDataService.ExecStoredProc("USP_AUCTION_GOODS_DELETE", parameters).AsNonQuery();
            }
            catch(System.Exception ex)
            {
                Logger.Error(ex.Message);
                // The message tells the user to check whether supplier offers are still attached
                // to this goods position.
                Logger.ShowMessage("При удалении товарной номенклатуры произошла ошибка. Проверьте, не осталось ли предложений поставщиков, привязанных к данной позиции.",10000, MessageBoxIcon.Error);   
            }
        }

        /// <summary>
        /// Sends the whole bid list as one XML document. As with DeleteAuctionGoods, failures are
        /// logged and shown rather than thrown.
        /// </summary>
        public void SaveAuctionBidList(List<AUCTION_BID> auctionBidList)
        {
            try
            {
                CustomDataService.ExecStoredProc("USP_AUCTION_BID_LIST_SAVE", new SqlParameter[] {
				    CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, AUCTION_BID_Helper.ToXml(auctionBidList))
      		    } ).AsNonQuery();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
                // The message tells the user to check for child entities that still depend on a
                // supplier offer before removing it.
                Logger.ShowMessage("При изменении списка поставщиков произошла ошибка. Перед удалением предложения поставщика проверьте, не осталось ли дочерних сущностей, зависящих от данного предложения поставщика.", 10000, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Either filter may be left null. The nullable values are handed to CreateSqlParameter
        /// unchanged, and PL_AUCTION_BID decides what a null filter means.
        /// </summary>
        public List<AUCTION_BID> ListAuctionBids(long? auctionId = null, long? auctionGoodsId = null)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_AUCTION", SqlDbType.BigInt, auctionId ),
				CustomDataService.CreateSqlParameter("@ID_AUCTION_GOODS", SqlDbType.BigInt, auctionGoodsId)
			};
            return CustomDataService.ExecStoredProc("PL_AUCTION_BID", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_BID>>().Collection;
        }

        public List<AUCTION_SELECTED_BID> ListAuctionSelectedBids(long auctionId)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_AUCTION", SqlDbType.BigInt, auctionId)
			};
            return CustomDataService.ExecStoredProc("PL_AUCTION_SELECTED_BID", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_SELECTED_BID>>().Collection;
        }

        public void SetWinner(long auctionBidId, bool value)
        {
            SqlParameter[] parameters = new SqlParameter[] {
			CustomDataService.CreateSqlParameter("@ID_AUCTION_BID", SqlDbType.BigInt, auctionBidId)
			, CustomDataService.CreateSqlParameter("@VALUE", SqlDbType.Bit, value ? 1 : 0)
			};
            CustomDataService.ExecStoredProc("USP_AUCTION_SET_WINNER", parameters).AsNonQuery();
        }

        /// <summary>
        /// Keyed by item.RowGuid with the serialized object as payload, following the same pattern
        /// as SaveAuction.
        /// </summary>
        public void SaveAuctionSpecificationSummary(AUCTION_SPECIFICATION_SUMMARY item)
        {
            SqlParameter[] parameters = new SqlParameter[] {
			CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.RowGuid )
			, CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
			};
            CustomDataService.ExecStoredProc("USP_AUCTION_SPECIFICATION_SUMMARY_SAVE", parameters).AsNonQuery();
        }

        public AUCTION_SPECIFICATION_SUMMARY LoadAuctionSpecificationSummary(Guid auctionBidGuid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
			CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, auctionBidGuid )
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_SPECIFICATION_SUMMARY_LOAD", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_SPECIFICATION_SUMMARY>>().Single;
        }

        public void SaveAuctionOrder(AUCTION_ORDER item)
        {
            CustomDataService.ExecStoredProc("USP_AUCTION_ORDER_SAVE", new SqlParameter[] {
				CustomDataService.CreateSqlParameter( "@ID_GLOBAL",SqlDbType.UniqueIdentifier, null)
                , CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
      		} ).AsNonQuery();
        }

        public AUCTION_ORDER LoadAuctionOrder(long id)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID", SqlDbType.BigInt, id)
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_ORDER_LOAD", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_ORDER>>().Single;
        }

        /// <summary>
        /// The status enum value is passed directly for the Int parameter. The optional comment
        /// defaults to null and is sent as VarChar.
        /// </summary>
        public void SetAuctionOrderStatus(long auctionOrderId, AUCTION_ORDER.OrderStatus status, string comment = null)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_AUCTION_ORDER", SqlDbType.BigInt, auctionOrderId)
                , CustomDataService.CreateSqlParameter("@ID_AUCTION_ORDER_STATUS", SqlDbType.Int, status)
                , CustomDataService.CreateSqlParameter("@COMMENT", SqlDbType.VarChar, comment)
			};
            CustomDataService.ExecStoredProc("USP_AUCTION_ORDER_SET_STATUS", parameters).AsNonQuery();
        }

        public AUCTION_DELIVERY_SCHEDULE LoadAuctionDeliverySchedule(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_DELIVERY_SCHEDULE_LOAD", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_DELIVERY_SCHEDULE>>().Single;
        }

        public void SaveAuctionDeliverySchedule(AUCTION_DELIVERY_SCHEDULE item)
        {
            CustomDataService.ExecStoredProc("USP_AUCTION_DELIVERY_SCHEDULE_SAVE", new SqlParameter[] {
				CustomDataService.CreateSqlParameter( "@ID_GLOBAL",SqlDbType.UniqueIdentifier, null)
                , CustomDataService.CreateSqlParameter( "@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
      		} ).AsNonQuery();
        }

        /// <summary>
        /// Deletes by guid without a try/catch, so unlike DeleteAuctionGoods, any database error
        /// propagates to the caller.
        /// </summary>
        public void DeleteAuctionDeliverySchedule(Guid guid)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, guid)
			};
            CustomDataService.ExecStoredProc("USP_AUCTION_DELIVERY_SCHEDULE_DELETE", parameters).AsNonQuery();
        }

        /// <summary>
        /// Takes a numeric bid id and returns the full Collection of supplier rows the procedure
        /// yields for it.
        /// </summary>
        public List<AUCTION_SUPPLIER> ListAuctionSelectedSupplier(long auctionBidId)
        {
            SqlParameter[] parameters = new SqlParameter[] {
			CustomDataService.CreateSqlParameter("@ID_AUCTION_BID", SqlDbType.BigInt, auctionBidId)
			};
            return CustomDataService.ExecStoredProc("USP_AUCTION_SELECTED_SUPPLIER_LIST", parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<AUCTION_SUPPLIER>>().Collection;
        }
    }
}
