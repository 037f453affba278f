/*
 * Runs the background exchange with the online store. It reaches the local TaltaliaStoreService
 * over .NET Remoting at a TCP address built from the host's update host and port, reads its
 * settings and stops if the service is not installed. The loop repeats until CancelRun. Each pass
 * releases expired reservations, downloads orders, saves and prints the reserved ones, reports
 * failed saves and locally changed orders back to the store, and records their dates. It
 * optionally uploads the price list at most hourly, then waits five minutes. Errors from either
 * side are shown through Notify, and the loop waits before trying again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.DownloadManager.Common
{
    using ralraRex.TorviLor.Server;
    // ralraRex.TorviLor is a namespace too: the order class of 122 is meant here.
    using TorviLor = ralraRex.Hosts.TorviLor;

    public class TaltaliaStoreExchange: BaseDownloadManagerService
    {
        private readonly IDownloadManagerServiceHost _serviceHost;

        public TaltaliaStoreExchange(IDownloadManagerServiceHost serviceHost) : base(serviceHost)
        {
            _serviceHost = serviceHost;
        }

        protected override void StartService()
        {
            string uriString = string.Format("tcp://{0}:{1}/TaltaliaStoreService", _serviceHost.UpdateHost, _serviceHost.UpdatePort);
            // Activator.GetObject only creates a proxy and makes no call, so the first contact
            // with the service happens in GetSettings.
            var service = new TaltaliaStoreService((ITaltaliaStoreService)Activator.GetObject(typeof(ITaltaliaStoreService), uriString));

            try
            {
                TaltaliaStoreServiceSettings settings = service.GetSettings();
                if (!settings.IsInstalled) return;

                var remote = new RemoteTaltaliaStoreSerivce(settings);

                // Only TaltaliaStoreServiceException is caught here. Any other exception,
                // including one from the RemoteTaltaliaStoreSerivce constructor, leaves
                // StartService.
                Run(service, remote, settings.DisableUploadPriceList);
            }
            catch (TaltaliaStoreServiceException ex)
            {
                Logger.InfoException(ex);
            }
        }

        private void Run(TaltaliaStoreService service, RemoteTaltaliaStoreSerivce remote, bool disableUploadPriceList)            
        {
            service.Notify("Сервис запущен");

            // On the first pass the elapsed time is 0, so the list is uploaded at once. A
            // successful upload resets the timer, and the next upload waits until 3,600,000 ms
            // have built up. If the reply does not match, the timer is not reset, so the upload is
            // retried on the next pass. A null reply from an empty list also skips the reset.
            var priceListTimer = new Stopwatch();

            while(!CancelRun)
            {
                try
                {
                    service.UnReserveExpired(); //снимаем резервы с просроченных заказов

                    TorviLor[] orders = remote.CheckoutOrder();
                    var ordersForResult = new List<TorviLor>();
                    // Reserved orders are saved and printed and not reported back. A save failure
                    // is reported as ReservError. Orders that already exist or fail to process are
                    // skipped without a report. NotReservedAndPacked orders release their local
                    // reservation.
                    foreach (TorviLor order in orders)
                    {
                        if (order.IncomingStatus == TorviLorIncomingStatus.Reserved)
                        {
                            try
                            {
                                service.Save(order);
                                service.Print(order);
                                continue;
                            }
                            catch (TorviLorSaveException ex)
                            {
                                service.Notify(string.Format("{0}: {1}", ex.Message, ex.InnerException.Message));
                                ordersForResult.Add( CreateOrderResponse( order, TorviLorOutgoingStatus.ReservError));
                                continue;
                            }
                            catch (TorviLorAlreadyExistsException)
                            {
                                continue;
                            }
                            catch (TorviLorProcessException)
                            {
                                continue;
                            }
                        }
                        
                        if(order.IncomingStatus == TorviLorIncomingStatus.NotReservedAndPacked)
                        {
                            service.UnReserveExpired(order.Id);
                        }
                    }

                    TorviLor[] ordersFromService = service.GetChangedOrders();
                    ordersForResult.AddRange( ordersFromService);
                    // SetOrdersDate runs only after SendFaulty returns, so a failed send leaves
                    // the dates unrecorded.
                    remote.SendFaulty(ordersForResult.ToArray());
                    service.SetOrdersDate(ordersFromService);

                    if (!disableUploadPriceList)
                    {
                        priceListTimer.Stop();               
                        if (priceListTimer.ElapsedMilliseconds == 0 || priceListTimer.ElapsedMilliseconds >= 60*60*1000)
                        {
                            TaltaliaStorePriceList priceList = service.GetPriceList();
                            string result = remote.SendPrice(priceList);
                            if(result == "Прайс получен успешно.")
                            {
                                    service.SetPriceDate(priceList);
                                    priceListTimer.Reset();
                            }
                        }
                        priceListTimer.Start();
                    }

                    _serviceHost.WaitDisconnect(5*60*1000);

                }
                catch (RemoteTaltaliaStoreSerivceException ex)
                {
                    service.Notify(string.Format("{0}: {1}", ex.Message, ex.InnerException.Message));
                    // Uses the exception's own timeout when it is positive, otherwise five
                    // minutes.
                    _serviceHost.WaitDisconnect(ex.Timeout > 0 ? ex.Timeout : 5*60*1000);
                }
                catch(TaltaliaStoreServiceException ex)
                {
                    service.Notify(string.Format("{0}: {1}", ex.Message, ex.InnerException.Message));
                    _serviceHost.WaitDisconnect(5*60*1000);
                }

            }
        }

        /// <summary>
        /// Works on a copy, so the downloaded order is left unchanged. Modified is set to the local
        /// time of the failure.
        /// </summary>
        private TorviLor CreateOrderResponse(TorviLor order, TorviLorOutgoingStatus status)
        {
            var result = new TorviLor();
            ObjectCopier.CopyTo( order, result);
            result.OutgoingStatus = status;
            result.Modified = DateTime.Now;
            return result;
        }

    }
}
