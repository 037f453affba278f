/*
 * Describes an online shop with its address, login, two interval settings and optional goods group
 * and store type links, and supplies a #T script for staging shops.
 */
using System;

namespace ralraRex.Replication.Domain.EShop
{
    public class ESHOP : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string URL { get; set; }
        public bool IS_DEFAULT { get; set; }
        public bool LOT_PRICE_IS_MAX { get; set; }
        public Guid? ID_GOODS_GROUP_GLOBAL { get; set; }
        public string LOGIN { get; set; }
        public string PASSWORD { get; set; }
        /// <summary>
        /// DOWNLOAD_INTERVAL and UPLOAD_INTERVAL are plain ints stored in NOT NULL columns.
        /// </summary>
        public int DOWNLOAD_INTERVAL { get; set; }
        public int UPLOAD_INTERVAL { get; set; }
        public Guid? ID_STORE_TYPE_GLOBAL_FOR_SALE { get; set; }

        /// <summary>
        /// The script declares no primary key and stages the goods group as bigint ID_GOODS_GROUP
        /// where the class holds a nullable Guid. NAME, URL, LOGIN and PASSWORD are limited to 200,
        /// 2000, 50 and 50 characters.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_GLOBAL] [uniqueidentifier] NOT NULL,
	[NAME] [varchar](200) NOT NULL,
	[URL] [varchar](2000) NOT NULL,
	[IS_DEFAULT] [bit] NOT NULL,
	[LOT_PRICE_IS_MAX] [bit] NOT NULL,
	[ID_GOODS_GROUP] [bigint] NULL,
	[LOGIN] [varchar](50) NULL,
	[PASSWORD] [varchar](50) NULL,
	[DOWNLOAD_INTERVAL] [int] NOT NULL,
	[UPLOAD_INTERVAL] [int] NOT NULL,
    [ID_STORE_TYPE_GLOBAL_FOR_SALE] [uniqueidentifier] NULL
)";
        }
    }
}
