/*
 * Wraps a WCF SOAP client for the store exchange and maps local orders and price lists to and from
 * its message types. The constructor builds the binding and client once, and all three public
 * calls share that client. SendFaulty turns orders into Faulty records with per-item sums and
 * numeric status codes. SendPrice sends one price list and returns the store's reply text.
 * CheckoutOrder downloads order sessions and maps them back into TorviLor objects. Each call sends
 * the login envelope from GetClientId along with a payload built on CreateXml, and wraps any
 * failure in RemoteTaltaliaStoreSerivceException.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ralraRex.DownloadManager.Common.SpoServiceReference;
using ralraRex.Hosts;
using Order = ralraRex.Hosts.TorviLor;

namespace ralraRex.DownloadManager.Common
{
    using ralraRex.TorviLor.Server;
    // ralraRex.TorviLor is a namespace too: the order class of 122 is meant here.
    using TorviLor = ralraRex.Hosts.TorviLor;
    // ralraRex.Client is a namespace too: the generated store client is meant here.
    using Client = ralraRex.DownloadManager.Common.SpoServiceReference.spoClient;

    /// <summary>
    /// Wraps the generated SOAP client for the online-store exchange and turns local orders and
    /// price lists into its request objects. Every public call rethrows failures as
    /// RemoteTaltaliaStoreSerivceException.
    /// </summary>
    public class RemoteTaltaliaStoreSerivce
    {
        /// <summary>
        /// Serves both as the configuration key looked up for the binding and as the Name given to
        /// the fallback binding.
        /// </summary>
        private const string BindingName = "RemoteTaltaliaStoreSerivce";

        private readonly TaltaliaStoreServiceSettings _settings;
        /// <summary>
        /// Created once in the constructor and reused by every public call.
        /// </summary>
        private readonly Client _remote = null;

        public RemoteTaltaliaStoreSerivce(TaltaliaStoreServiceSettings settings)
        {
           _settings = settings; 

            // This is a process-wide ServicePointManager switch, so it affects every
            // HttpWebRequest in the AppDomain, not just this client. It stops the Expect:
            // 100-continue header, so request bodies are sent without waiting for an interim
            // reply.
            ServicePointManager.Expect100Continue = false;

            // When the configuration lookup yields null, a binding with no security is built
            // instead.
            BasicHttpBinding binding = BasicConfigurationUtils.Resolve<BasicHttpBinding>(BindingName);

            if (binding == null)
            {
                binding = new BasicHttpBinding(BasicHttpSecurityMode.None) {Name = BindingName};
            }

            // These settings override whatever the configured binding had. An https URL forces
            // Transport security, but an http URL keeps the configured mode. new Uri throws on a
            // malformed or relative URL, and because this runs outside any try, that exception
            // reaches the caller unwrapped.
            binding.UseDefaultWebProxy = true;
            if (new Uri(_settings.Url).Scheme == "https")
            {
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            binding.MessageEncoding = WSMessageEncoding.Mtom;
            var address = new EndpointAddress(_settings.Url);

            _remote = new Client(binding, address);      

        }

        /// <summary>
        /// The payload envelope: it carries the agent id and name, while the separate GetClientId
        /// envelope carries the credentials.
        /// </summary>
        private EZakazXML CreateXml()
        {
            return  new EZakazXML() {agent = new[] { GetAgent() }};
        }

        private DrugStore GetAgent()
        {
            return new DrugStore()
                       {
                           agentId = _settings.ClientId,
                           agentIdSpecified = true,
                           agentName = _settings.ClientName
                       };
        }

        /// <summary>
        /// An empty or null array returns without any network call.
        /// </summary>
        public void SendFaulty(Order[] orders)
        {
            try
            {
                if (orders == null || orders.Length == 0) return;

                _remote.sendFaulty(GetClientId(),GetFaulties(orders));
            }
            catch (Exception ex)
            {
                throw new RemoteTaltaliaStoreSerivceException("Ошибка при отправке подтвержений", ex);
            }
        }

        /// <summary>
        /// The credential envelope passed as the first argument of every remote call. It uses the
        /// drugStore element with login and password, unlike the agent element used in payloads.
        /// </summary>
        private EZakazXML GetClientId()
        {
            var xml = new EZakazXML();
            var store = new DrugStore()
                            {
                                agentId = _settings.ClientId, 
                                agentIdSpecified = true,
                                loginInfo = new LoginInfo()
                                                {
                                                    login = _settings.Login,
                                                    password = _settings.Pass
                                                }
                            };
            xml.drugStore = new[] { store };
            return xml;
        }

        private EZakazXML GetFaulties(Order[] orders)
        {
            var xml = CreateXml();
            // The batch is stamped with the latest modification date among the orders.
            xml.creationDate = TaltaliaStoreService.GetMaxDateModified(orders);
            xml.creationDateSpecified = true;
            xml.faulty = new Faulty[orders.Length];
            for (var i = 0; i < orders.Length; ++i)
            {
                xml.faulty[i] = GetFaulty(orders[i]);
            }
            return xml;
        }

        /// <summary>
        /// The order sum is the sum of the item sums. For example, items (qty 3, faulty 1, price
        /// 10) and (qty 2, faulty 0, price 5) give 20 + 10 = 30.
        /// </summary>
        private Faulty GetFaulty(TorviLor order)
        {
            var faulty = new Faulty();
            faulty.orderId = order.Id;
            faulty.orderIdSpecified = true;
            faulty.faultyItem = new FaultyItem[order.Items.Count];
            var totalSum = 0d;
            for(int i=0; i<order.Items.Count; ++i)
            {
                TorviLorItem item = order.Items[i];
                faulty.faultyItem[i] = GetFaultyItem(item);
                totalSum += faulty.faultyItem[i].itemSum;
            }
            faulty.sum = totalSum;
            faulty.sumSpecified = true;
            // Maps NotReservedNotPacked to 7, Reserved to 4, Issued to 6 and ReservError to 8. Any
            // other outgoing status leaves status at its default value.
            switch (order.OutgoingStatus)
            {
                case TorviLorOutgoingStatus.NotReservedNotPacked:
                    faulty.status = 7;
                    break;
                case TorviLorOutgoingStatus.Reserved:
                    faulty.status = 4;
                    break;
                case TorviLorOutgoingStatus.Issued:
                    faulty.status = 6;
                    break;
                case TorviLorOutgoingStatus.ReservError:
                    faulty.status = 8;
                    break;
            }
            faulty.statusSpecified = true;
            return faulty;
        }

        private FaultyItem GetFaultyItem(TorviLorItem item)
        {
            var faultyItem = new FaultyItem();
            faultyItem.farmItemId = item.Id;
            faultyItem.farmItemIdSpecified = true;
            // A supplier id of zero or below is marked as not specified, so it is left out of the
            // message.
            faultyItem.cvpItemId = item.SupplierIdLong;
            faultyItem.cvpItemIdSpecified = item.SupplierIdLong > 0;
            // The explicit decimal-to-long cast truncates toward zero, so 2.7 becomes 2. It throws
            // OverflowException if the value does not fit.
            faultyItem.itemQty = (long)item.Qnt;
            faultyItem.itemQtySpecified = true;
            faultyItem.itemPrice = (double)item.Price;
            faultyItem.itemPriceSpecified = true;
            faultyItem.itemFaultyQty = (long)item.Faulty;
            faultyItem.itemFaultyQtySpecified = true;
            // The sum is computed from the truncated quantities. For example, qty 5, faulty 2 and
            // price 12.5 give 3 × 12.5 = 37.5.
            faultyItem.itemSum = (faultyItem.itemQty - faultyItem.itemFaultyQty) * faultyItem.itemPrice;
            faultyItem.itemSumSpecified = true;
            return faultyItem;
        }

        /// <summary>
        /// Returns null without calling the store when there are no items. Otherwise it returns the
        /// store's reply string, which the exchange loop compares against its expected success
        /// text.
        /// </summary>
        public string SendPrice(TaltaliaStorePriceList price)
        {
            try
            {
                if (price == null || price.Items == null || price.Items.Count == 0) return null;

                return _remote.sendPriceAsParam(GetClientId(), GetPriceLists(price));
            }
            catch (Exception ex)
            {
                throw new RemoteTaltaliaStoreSerivceException("Ошибка при отправке прайс-листа", ex);
            }
        }

        private EZakazXML GetPriceLists(TaltaliaStorePriceList priceList)
        {
            var xml = CreateXml();
            xml.creationDate = priceList.Date;
            xml.creationDateSpecified = true;
            // The whole list always goes out as a single price block with priceId fixed at 1.
            xml.prices = new ExtendedPrice[1];
            xml.prices[0] = GetPriceList(priceList);
            return xml;
        }

        private ExtendedPrice GetPriceList(TaltaliaStorePriceList priceList)
        {
            var price = new ExtendedPrice();
            price.priceId = 1;
            price.priceIdSpecified = true;
            price.priceItems = new PriceItem[priceList.Items.Count];
            for(int i=0; i<priceList.Items.Count; ++i)
            {
                price.priceItems[i] = GetPriceListItem(priceList.Items[i]);
            }
            return price;
        }

        private PriceItem GetPriceListItem(TaltaliaStorePriceListItem item)
        {
            // An empty GUID is sent as null, so the element is omitted. Any other GUID is sent in
            // its default hyphenated string form.
            return new PriceItem
                       {
                           barCode = item.Barcode,
                           country = item.Country,
                           farmItemId = item.Id,
                           farmItemIdSpecified = true,
                           cvpItemId = item.SupplierIdLong,
                           cvpItemIdSpecified = item.SupplierIdLong > 0,
                           itemName = item.Name,
                           manufName = item.Producer,
                           price = (double)item.Price,
                           priceSpecified = true,
                           quantity = (long)item.Qty,
                           quantitySpecified = true,
                           guidEsId = (item.GuidEs!=Guid.Empty)? item.GuidEs.ToString() :null
                       };
        }
        
        /// <summary>
        /// Returns an empty array, not null, when the reply holds no order sessions.
        /// </summary>
        public TorviLor[] CheckoutOrder()
        {
            try
            {
                EZakazXML xml = _remote.checkOutOrder(GetClientId());
                return GetOrders(xml);
            }
            catch (Exception ex)
            {
                throw new RemoteTaltaliaStoreSerivceException("Ошибка при получении заказов", ex);
            }
        }

        private TorviLor[] GetOrders(EZakazXML xml)
        {
            if (xml == null || xml.orderSessions == null || xml.orderSessions.Length == 0)
                return new TorviLor[0];

            var result = new TorviLor[xml.orderSessions.Length];
            for(int i=0; i<xml.orderSessions.Length; ++i)
            {
                result[i] = GetOrder(xml.orderSessions[i]);
            }
            return result;
        }

        /// <summary>
        /// Builds the user name from surname, agentName and surname1 separated by spaces.
        /// String.Format turns null parts into empty text, which can leave stray spaces.
        /// </summary>
        private TorviLor GetOrder(OrderSession orderSession)
        {
            var order = new TorviLor();
            order.Id = orderSession.orderId;
            order.Date = orderSession.orderInsertDate;
            order.Comment = orderSession.orderComment;
            if (orderSession.endUser != null)
            {
                // The cast throws InvalidCastException if endUser holds another type;
                // CheckoutOrder wraps that failure like any other.
                var user = (EndUser)orderSession.endUser;
                order.UserName = String.Format("{0} {1} {2}", user.surname, user.agentName, user.surname1);
                order.Phone = user.phone;
                order.Email = user.email;
            }
            // Only the first delivery entry is read. An empty array leaves the address unset.
            if (orderSession.orderDelivery != null && orderSession.orderDelivery.Length > 0 && orderSession.orderDelivery[0] != null)
            {
                OrderDelivery delivery = orderSession.orderDelivery[0];
                order.Address = delivery.address;
            }
            // Status 1 maps to Reserved and status 2 to NotReservedAndPacked. Every other code
            // keeps NotReservedNotPacked.
            order.IncomingStatus = TorviLorIncomingStatus.NotReservedNotPacked;
            if (orderSession.orderStatus == 1)
            {
                order.IncomingStatus = TorviLorIncomingStatus.Reserved;
            }
            if (orderSession.orderStatus == 2)
            {
                order.IncomingStatus = TorviLorIncomingStatus.NotReservedAndPacked;
            }
            if (orderSession.orderItems != null)
            {
                foreach (var item in orderSession.orderItems)
                {
                    order.Items.Add(GetOrderItem(item));
                }
            }
            return order;
        }

        /// <summary>
        /// Only id, quantity and price are carried over. Other item fields keep their defaults.
        /// </summary>
        private TorviLorItem GetOrderItem(OrderItem item)
        {
            return new TorviLorItem
                       {
                           Id = item.farmItemId,
                           Qnt = (decimal)item.itemQty,
                           Price = (decimal)item.itemPrice,
                       };
        }
    }
}
