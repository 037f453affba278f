/*
 * Holds replication participant settings and a static cache over them. ReplicationConfigManager
 * loads the full list and the network list from Replication_BL on first read. From the cached list
 * it derives this node (Me), the center and filtered partner lists; Refresh reloads them, and
 * Invalidate drops the list, Me and Center. Helpers build file-search masks and pick access point
 * names from the model and direction. The local store path is fetched once, with EXPORT, IMPORT
 * and RAWDATA subfolders derived from it, and CreateSubdirectories lays out one folder per active
 * partner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ralraRex.Replication;


namespace ReplicationLib
{
    /// <summary>
    /// One participant's settings as loaded by Replication_BL; the manager treats an active IS_SELF
    /// row as this node and an active non-self row with EXPORT_MODEL "CENTER" as the center.
    /// </summary>
    public class ReplicationConfig
    {
        public Guid ID_REPLICATION_CONFIG { get; set; }
        public bool IS_SELF { get; set; }
        public bool IS_ACTIVE { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string GLOBAL_CODE { get; set; }
        public string AP_EXPORT { get; set; }
        public string AP_IMPORT { get; set; }
        public int NEXT_IMPORT_SESSION { get; set; }
        public string XML_DATA { get; set; }
        public string EXPORT_MODEL { get; set; }
        public int CREATE_SESSION_COUNT { get; set; }
        public int LAST_IMPORT_SESSION_DCT_FOR_ALL { get; set; }
        public int LAST_EXPORT_SESSION_DCT_FOR_ALL { get; set; }
        public int NEXT_IMPORT_SESSION_DCT { get; set; }
        public int SESSION_ITEM_COUNT_DOC { get; set; }
        public int SESSION_ITEM_COUNT_DCT { get; set; }
        public bool BROADCAST_CHANGES_FROM_PERIFERIA { get; set; }
        public int LIST_ORDER { get; set; }
        public bool EXPORT_REST { get; set; }
        public bool IMPORT_REST { get; set; }
        public string AP_REST { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public string DB_VERSION { get; set; }
        public bool DCT_NOT_NEED_EXPORT { get; set; }
        public int TRANSPORT_TYPE { get; set; }
        public bool IS_REPLICATION_NETWORK { get; set; }
        public Guid? ID_REPLICATION_NETWORK { get; set; }
    }


    // Класс упавляет объектами ReplicationConfig
    public static class ReplicationConfigManager
    {
        /// <summary>
        /// Lazily filled caches shared by every caller of the static class; RcList, Me and Center
        /// read through them.
        /// </summary>
        private static List< ReplicationConfig > m_RcList;
        private static List< ReplicationConfig > m_RcListByClientMeInNetwork;
        private static ReplicationConfig m_Me;
        private static ReplicationConfig m_Center;
        private static String m_LocalStorePath;


        public static List< ReplicationConfig > RcList
        {
            get
            {
                if( m_RcList == null )
                {
                    m_RcList = Replication_BL.GetReplicationConfigList();
                }

                return m_RcList;
            }
        } 


        public static List<ReplicationConfig> RcListByClientMeInNetwork
        {
            get
            {
                if( m_RcListByClientMeInNetwork == null )
                {
                    m_RcListByClientMeInNetwork = Replication_BL.GetReplicationConfigListByClientMeInNetwork();
                }

                return m_RcListByClientMeInNetwork;
            }
        } 


        /// <summary>
        /// Unlike RcList, these three build a new filtered list on every read, so callers can
        /// change the result without touching the cached list.
        /// </summary>
        public static List< ReplicationConfig > RcAllPartnerList
        {
            get { return GetRcAllPartnerList(); }
        } 


        public static List< ReplicationConfig > RcActivePartnerList
        {
            get { return GetRcActivePartnerList(); }
        } 


        public static List< ReplicationConfig > RcAllActiveList
        {
            get { return GetRcAllActiveList(); } 
        } 




        public static ReplicationConfig Me
        {
            get
            {
                if( m_Me == null )
                {
                    m_Me = GetRcMe();
                }

                return m_Me;
            }
        }


        public static ReplicationConfig Center
        {
            get
            {
                if( m_Center == null )
                {
                    m_Center = GetRcCenter();
                }

                return m_Center;
            }
        }


        /// <summary>
        /// Compares references, since ReplicationConfig does not override Equals; it is true when
        /// no active non-self center exists, because Center then falls back to Me.
        /// </summary>
        public static bool IsCenter
        {
            get { return Me.Equals( Center ); } 
        }


        public static String LocalStorePath
        {
            get
            {
                // Loaded on first read; when the loader returns null or empty text this access
                // throws instead of giving a path.
                if( m_LocalStorePath == null )
                {
                    m_LocalStorePath = ralraRex.Replication.Replication_BL.GetLocalStorePath();
                    if( String.IsNullOrEmpty( m_LocalStorePath ) )
                    {
                        throw new Exception( "Не задан путь к локальному хранилищу." );
                    }
                }

                return m_LocalStorePath;
            }
        }


        /// <summary>
        /// Subpaths are combined on each read: a store root R gives R\EXPORT, R\EXPORT\MustDel and
        /// R\EXPORT\ERROR.
        /// </summary>
        public static String LocalStoreExportPath
        {
            get { return Path.Combine( LocalStorePath, "EXPORT" ); }
        }


        public static String LocalStoreExportMustDelPath
        {
            get { return Path.Combine( LocalStoreExportPath, "MustDel" ); } 
        }

        public static String LocalStoreExportErrorPath
        {
            get { return Path.Combine( LocalStoreExportPath, "ERROR" ); }
        }


        public static String LocalStoreImportPath
        {
            get { return Path.Combine( LocalStorePath, "IMPORT" ); }
        }


        public static String LocalStoreRawDataPath
        {
            get { return Path.Combine( LocalStorePath, "RAWDATA" ); } 
        }


        /// <summary>
        /// The list is reloaded first because GetRcMe and GetRcCenter read RcList; the network list
        /// is reloaded last.
        /// </summary>
        public static void Refresh()
        {
            m_RcList = Replication_BL.GetReplicationConfigList();
            m_Me = GetRcMe();
            m_Center = GetRcCenter();
            m_RcListByClientMeInNetwork = Replication_BL.GetReplicationConfigListByClientMeInNetwork();
        }


        /// <summary>
        /// Only the list, Me and Center are cleared; the network list and the local store path keep
        /// their cached values.
        /// </summary>
        public static void Invalidate()
        {
            m_RcList = null;
            m_Me = null;
            m_Center = null;
        }


        /// <summary>
        /// Case-insensitive match on GLOBAL_CODE; returns null when no row has the code.
        /// </summary>
        public static ReplicationConfig GetRcByGlobalCode( String aGlobalCode )
        {   
            return RcList.Where( x => x.GLOBAL_CODE.Equals( aGlobalCode, StringComparison.OrdinalIgnoreCase ) ).FirstOrDefault();

        } 


        // Метод для получения префикса файла сессии partnername из точки доступа в глобальное хранилище
        public static string GetApMnemocode( string aGlobalCodeFrom, EReplicationModel aModel, EReplicationSessionDirection aDirection, string aGlobalCodeTo = null )
        {
            // Dictionary models use this node's own access points; DOC looks up the partner
            // (receiver on export, sender on import) and needs that row to exist; REST uses
            // AP_REST both ways; any other model or direction returns null.
            if( aDirection == EReplicationSessionDirection.Export )
            {
                switch( aModel )
                {
                    case EReplicationModel.DCT:
                    case EReplicationModel.DCT_FOR_ALL:
                        return Me.AP_EXPORT;
                    case EReplicationModel.DOC:
                        return GetRcByGlobalCode( aGlobalCodeTo ).AP_EXPORT;
                    case EReplicationModel.REST:
                        return Me.AP_REST; 
                }
            }
            else
            if( aDirection == EReplicationSessionDirection.Import )
            {
                switch( aModel )
                {
                    case EReplicationModel.DCT:
                    case EReplicationModel.DCT_FOR_ALL:
                        return Me.AP_IMPORT;
                    case EReplicationModel.DOC:
                        return GetRcByGlobalCode( aGlobalCodeFrom ).AP_IMPORT;
                    case EReplicationModel.REST:
                        return Me.AP_REST;
                }
            }

            return null;
        }


        // личные настройки
        private static ReplicationConfig GetRcMe()
        {
            if( RcList == null )
            {
                Refresh();
            }

            // First throws InvalidOperationException when no active self row exists.
            return RcList.Where( x => x.IS_SELF && x.IS_ACTIVE).First();
        } 


        // центра
        private static ReplicationConfig GetRcCenter()
        {
            if( RcList == null )
            {
                Refresh();
            }

            // Without an active partner marked CENTER this node becomes its own center.
            var ret = RcList.Where( x => !x.IS_SELF && x.IS_ACTIVE && x.EXPORT_MODEL == "CENTER" ).FirstOrDefault();
            return ret ?? Me;
        }


        // всех кого знаем
        private static List< ReplicationConfig > GetRcAllList()
        {
            if( RcList == null )
            {
                Refresh();
            }

            return RcList.ToList();
        }


        private static List<ReplicationConfig> GetRcAllActiveList()
        {
            if( RcList == null )
            {
                Refresh();
            }

            return RcList.Where( x => x.IS_ACTIVE ).ToList();
        }


        // всех партнеров, т.е. всех кроме меня
        private static List< ReplicationConfig > GetRcAllPartnerList()
        {
            if (RcList == null)
            {
                Refresh();
            }

            return RcList.Where( x => !x.IS_SELF ).ToList();
        }


        private static List<ReplicationConfig> GetRcActivePartnerList()
        {
            if( RcList == null )
            {
                Refresh();
            }

            return RcList.Where( x => !x.IS_SELF && x.IS_ACTIVE ).ToList();
        }


        private static List< ReplicationConfig > GetRcNetworkWithMeList()
        {
            if( RcListByClientMeInNetwork == null )
            {
                Refresh();
            }

            return RcListByClientMeInNetwork;
        }


        public static Boolean IsGlobalCodeTheCenter( String aGlobalCode )
        {
            // Uses the cached Center; a null argument compares as not equal.
            return Center.GLOBAL_CODE.Equals( aGlobalCode, StringComparison.OrdinalIgnoreCase );
        }


        /// <summary>
        /// Возвращает поисковый шаблон
        /// </summary>
        public static string GetSearchPattern( EReplicationSessionFileType aFileType, string aGlobalCodeFrom, EReplicationModel aModel, EReplicationSessionDirection aDirection, string aGlobalCodeTo = null )
        {
            String typePattern = null, fileNameFrom = null, fileNameTo = null;

            // iAmCustomer is true for import and iAmImporter for export; with the center checks
            // they decide when a dictionary pattern puts ALL in place of a code.
            var gcFromIsCenter = IsGlobalCodeTheCenter( aGlobalCodeFrom );
            var gcToIsCenter =  IsGlobalCodeTheCenter( aGlobalCodeTo );
            var iAmTheCenter = IsCenter;
            var iAmCustomer = ( aDirection == EReplicationSessionDirection.Import );
            var iAmImporter = ( aDirection == EReplicationSessionDirection.Export );

            if( aFileType == EReplicationSessionFileType.Data )
            {
                switch( aModel )
                {
                    case EReplicationModel.DCT:
                    case EReplicationModel.DCT_FOR_ALL:
                        // Example: a non-center node importing dictionaries from center C with
                        // aGlobalCodeTo B searches "DCT_ALL_B_*.RAR", while center C exporting to
                        // partner B gets "DCT_C_ALL_*.RAR".
                        fileNameFrom = ( !iAmTheCenter && iAmCustomer && gcFromIsCenter ) ? "ALL" : aGlobalCodeFrom;
                        fileNameTo = ( iAmTheCenter && iAmImporter && !gcToIsCenter ) ? "ALL" : aGlobalCodeTo;
                        typePattern = "DCT";
                        break;

                    case EReplicationModel.DOC:
                        fileNameFrom = aGlobalCodeFrom;
                        fileNameTo = aGlobalCodeTo;
                        typePattern = "REPL";
                        break;

                    case EReplicationModel.REST:
                        fileNameFrom = aGlobalCodeFrom;
                        fileNameTo = aGlobalCodeTo;
                        typePattern = "RESTS";
                        break;
                }
            }
            else
            if( aFileType == EReplicationSessionFileType.Resp )
            {
                switch( aModel )
                {
                    case EReplicationModel.DCT:
                    case EReplicationModel.DCT_FOR_ALL:
                        // Responses swap the codes, so replies to dictionaries sent from A to B
                        // are found with "RESPDCT_B_A_*.RAR".
                        fileNameFrom = aGlobalCodeTo;
                        fileNameTo = aGlobalCodeFrom;
                        typePattern = "RESPDCT";
                        break;
                }
            }

            // Codes go in as given, e.g. DOC data from A to B gives "REPL_A_B_*.RAR".
            return String.Format( "{0}_{1}_{2}_*.RAR", typePattern, fileNameFrom, fileNameTo );
        }


        /// <summary>
        /// Picks access points like GetApMnemocode for DCT and DOC, but REST and every other model
        /// throw instead of returning null.
        /// </summary>
        public static string GetGlobalStoreAcceessPointName( EReplicationSessionFileType aFileType, string aGlobalCodeFrom, EReplicationModel aModel, EReplicationSessionDirection aDirection, string aGlobalCodeTo = null )
        {
            String globalStoreAccessPoint;

            switch( aModel )
            {
                case EReplicationModel.DCT:
                case EReplicationModel.DCT_FOR_ALL:
                    globalStoreAccessPoint = ( aDirection == EReplicationSessionDirection.Export ) ? Me.AP_EXPORT : Me.AP_IMPORT;
                    break;

                case EReplicationModel.DOC:
                    var globalCode = ( aDirection == EReplicationSessionDirection.Export ) ? aGlobalCodeTo : aGlobalCodeFrom;
                    var rc = GetRcByGlobalCode( globalCode );
                    globalStoreAccessPoint = ( aDirection == EReplicationSessionDirection.Export ) ? rc.AP_EXPORT : rc.AP_IMPORT;
                    break;

                default:
                    throw new Exception( string.Format( "В процедуре GetGlobalStoreAcceessPointName значение параметра aModel={0} - не обрабатывается.", aModel ) );
            }

            return globalStoreAccessPoint;
        }


        // создает подкаталоги в маске по списку активных партнеров
        // aRootDir - папка в которой создаем подкаталоги
        public static void CreateSubdirectoriesByRc( String aRootDir )
        {
            ReplLog.Trace( "ReplicationConfigManager.CreateSubdirectoriesByRc({0})", aRootDir );

            // One subfolder per active partner's GLOBAL_CODE; this node's own row is left out.
            var rcList = ReplicationConfigManager.GetRcActivePartnerList();
            var globalCodeList = rcList.Select( s => s.GLOBAL_CODE ).ToList();
            CreateSubdirectories( aRootDir, globalCodeList );
        }


        /// <summary>
        /// Creates the root if missing, then each named subfolder under it; folders that already
        /// exist are left as they are.
        /// </summary>
        public static void CreateSubdirectories( String aRootDir, List< String > aSubdirrectiries )
        {
            ReplLog.Trace( "ReplicationConfigManager.CreateSubdirectoriesByRc({0}, [...])", aRootDir );

            if( !Directory.Exists( aRootDir ) )
            {
                ReplLog.Trace( "Создание папки: {0}", aRootDir );
                Directory.CreateDirectory( aRootDir );
            }

            aSubdirrectiries.ForEach( x =>
            {
                var path = Path.Combine( aRootDir, x );
                if( !Directory.Exists( path ) )
                {
                    ReplLog.Trace( "Создание папки: {0}", path );
                    Directory.CreateDirectory( path );
                }
            } );

        }



    }
}
