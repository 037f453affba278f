/*
 * Reads Bitrix exchange settings from the stored shop record. Load first applies the base defaults
 * and then overwrites them with values from the shop record. If there is no shop record, the base
 * values remain.
 */
using System;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.ImportExport;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class DatabaseBitrixConfiguration : EmptyBitrixConfiguration
    {
        private readonly IEShopDataManager _shopDataManager;

        public DatabaseBitrixConfiguration(IEShopDataManager shopDataManager)
        {
            if (shopDataManager == null)
            {
                throw new ArgumentNullException("shopDataManager");
            }

            _shopDataManager = shopDataManager;
        }

        public override void Load()
        {
            base.Load();

            var shop = _shopDataManager.Load();

            if (shop == null)
            {
                return;
            }

            Source = _shopDataManager.Source;
            BaseUrl = shop.URL;
            Login = shop.LOGIN;
            Password = shop.PASSWORD;
            // The stored intervals are in seconds. For example, an UPLOAD_INTERVAL of 300 gives a
            // five-minute upload interval.
            UploadInterval = TimeSpan.FromSeconds(shop.UPLOAD_INTERVAL);
            DownloadInterval = TimeSpan.FromSeconds(shop.DOWNLOAD_INTERVAL);
        }
    }
}
