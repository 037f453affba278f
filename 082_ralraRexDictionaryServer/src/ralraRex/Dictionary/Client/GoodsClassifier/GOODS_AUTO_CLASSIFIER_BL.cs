/*
 * Drives automatic creation of goods classifiers in the database and stores its settings. Every
 * query uses one static SqlConnection, so OpenConnection must run before any query method and
 * CloseConnection after the last. List methods run a procedure, fill a DataSet and map its first
 * table through one of two static SqlLoader instances. Create and SaveAll run procedures with no
 * command timeout. Settings are saved to SYS_OPTION as an XML string and read back through
 * SysOption.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace ralraRex.Dictionary.Client.GoodsClassifier
{
    public static class GOODS_AUTO_CLASSIFIER_BL
    {
        /// <summary>
        /// Placeholders 0 to 8 are, in order, percent, dose, active substance, ready, producer
        /// check, country check, name format index, producer id and country id; LoadSettings reads
        /// back the same tag names, including USEREDY as spelled here.
        /// </summary>
        private const string SettingsPattern = @"<XML><PERCENT>{0}</PERCENT><CHECKDOZE>{1}</CHECKDOZE><CHECKACTIVESUBSTANCE>{2}</CHECKACTIVESUBSTANCE><USEREDY>{3}</USEREDY><CHECKPRODUCER>{4}</CHECKPRODUCER><CHECKCOUNTRY>{5}</CHECKCOUNTRY><NAMEFORMATINDEX>{6}</NAMEFORMATINDEX><PRODUCER>{7}</PRODUCER><COUNTRY>{8}</COUNTRY></XML>";
        private static readonly SqlLoader<GOODS_CLASSIFIER> ClassifierLoader;
        private static readonly SqlLoader<GOODS_CLASSIFIER_2_GOODS> Classifier2GoodsLoader;
        /// <summary>
        /// Null until OpenConnection runs; CloseConnection disposes it, so another OpenConnection
        /// is needed before further queries.
        /// </summary>
        private static SqlConnection sqlConnection;

        static GOODS_AUTO_CLASSIFIER_BL()
        {
            ClassifierLoader = new SqlLoader<GOODS_CLASSIFIER>();
            Classifier2GoodsLoader = new SqlLoader<GOODS_CLASSIFIER_2_GOODS>();
        }

        /// <summary>
        /// Each call assigns a new, opened connection to the shared field.
        /// </summary>
        public static void OpenConnection()
        {
            var dataServive = new DataService_BL();
            sqlConnection = new SqlConnection(dataServive.ConnectionString);
            sqlConnection.Open();
        }

        public static void CloseConnection()
        {
            sqlConnection.Close();
            sqlConnection.Dispose();
        }

        /// <summary>
        /// Runs the procedure as raw EXEC text with NULL and 1 as its arguments and maps the first
        /// result table; the command, adapter and DataSet are disposed only when Fill and mapping
        /// succeed.
        /// </summary>
        public static List<GOODS_CLASSIFIER_2_GOODS> GoodsList()
        {
            var query = new SqlCommand("EXEC DBO.PL_GOODS_CLASSIFIER_2_GOODS NULL, 1", sqlConnection);
            var dataAdapter = new SqlDataAdapter { SelectCommand = query };
            var dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            var list = Classifier2GoodsLoader.GetList(dataSet.Tables[0]);
            query.Dispose();
            dataAdapter.Dispose();
            dataSet.Dispose();
            return list;
        }

        /// <summary>
        /// Tables[0] assumes the procedure returns at least one result set.
        /// </summary>
        public static List<GOODS_CLASSIFIER> GoodsAutoClassifierList()
        {
            var query = new SqlCommand("DBO.PL_GOODS_CLASSIFIER_AUTO", sqlConnection)
            {
                CommandType = CommandType.StoredProcedure
            };
            var dataAdapter = new SqlDataAdapter { SelectCommand = query };
            var dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            var list = ClassifierLoader.GetList(dataSet.Tables[0]);
            query.Dispose();
            dataAdapter.Dispose();
            dataSet.Dispose();
            return list;
        }

        /// <summary>
        /// Only gc.ID_GOODS_CLASSIFIER is read from the argument, and it is sent as a
        /// uniqueidentifier parameter.
        /// </summary>
        public static List<GOODS_CLASSIFIER_2_GOODS> Goods2GoodsAutoClassifierList(GOODS_CLASSIFIER gc)
        {
            var query = new SqlCommand("DBO.PL_GOODS_CLASSIFIER_2_GOODS_AUTO", sqlConnection)
            {
                CommandType = CommandType.StoredProcedure
            };
            query.Parameters
                .Add(new SqlParameter("@ID_GOODS_CLASSIFIER", SqlDbType.UniqueIdentifier))
                .Value = gc.ID_GOODS_CLASSIFIER;

            var dataAdapter = new SqlDataAdapter { SelectCommand = query };
            var dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            var list = Classifier2GoodsLoader.GetList(dataSet.Tables[0]);
            query.Dispose();
            dataAdapter.Dispose();
            dataSet.Dispose();
            return list;
        }

        /// <summary>
        /// Runs the same text as GoodsList but without the DBO prefix, so SQL Server resolves the
        /// procedure name through the user's default schema.
        /// </summary>
        public static List<GOODS_CLASSIFIER_2_GOODS> GoodsListAutoClassifier()
        {
            var query = new SqlCommand("EXEC PL_GOODS_CLASSIFIER_2_GOODS NULL, 1", sqlConnection);
            var dataAdapter = new SqlDataAdapter { SelectCommand = query };
            var dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            var list = Classifier2GoodsLoader.GetList(dataSet.Tables[0]);
            query.Dispose();
            dataAdapter.Dispose();
            dataSet.Dispose();
            return list;
        }

        public static void Create(int percent,
            bool dose, 
            bool activeSubstance, 
            long? producer,
            long? country,
            bool useReady,
            string nameFormat)
        {
            // CommandTimeout 0 lets the creating procedure run without a client-side time limit.
            var query = new SqlCommand("DBO.GOODS_AUTO_CLASSIFIER_CREATING", sqlConnection)
            {
                CommandTimeout = 0,
                CommandType = CommandType.StoredProcedure
            };
            query.Parameters.Add(new SqlParameter("@PERCENT", SqlDbType.Int)).Value = percent;
            query.Parameters.Add(new SqlParameter("@DOSE", SqlDbType.Bit)).Value = dose;
            query.Parameters.Add(new SqlParameter("@ACTIVESUBSTANCE", SqlDbType.Bit)).Value = activeSubstance;
            query.Parameters.Add(new SqlParameter("@USEREADY", SqlDbType.Bit)).Value = useReady;
            query.Parameters.Add(new SqlParameter("@NAMEFORMAT", SqlDbType.NVarChar, 100)).Value = nameFormat;
            query.Parameters.Add(new SqlParameter("@PRODUCER", SqlDbType.BigInt)).Value = producer;
            query.Parameters.Add(new SqlParameter("@COUNTRY", SqlDbType.BigInt)).Value = country;
            query.ExecuteNonQuery();
            query.Dispose();
        }

        /// <summary>
        /// Saves the settings under the same fixed code that LoadSettings reads, with
        /// FOR_REPLICATION set to false.
        /// </summary>
        public static void SaveSettings(SysOptionGoodsAutoClassifier settings)
        {
            var query = new SqlCommand("DBO.USP_SYS_OPTION_SAVE_VALUE", sqlConnection)
            {
                CommandType = CommandType.StoredProcedure
            };
            query.Parameters.Add(new SqlParameter("@CODE", SqlDbType.VarChar)).Value = "GOODS_CLASSIFIER_AUTOMATICALLY_CREATING";
            query.Parameters.Add(new SqlParameter("@VALUE", SqlDbType.VarChar)).Value = SettingsToXmlValue(settings);
            query.Parameters.Add(new SqlParameter("@FOR_REPLICATION", SqlDbType.Bit)).Value = false;
            query.ExecuteNonQuery();
            query.Dispose();
        }
        
        /// <summary>
        /// Expects the stored value to be XML with an XML root, as SettingsToXmlValue writes it;
        /// LoadXml throws on any other text. Percent is read back as a decimal, while Create takes
        /// an int.
        /// </summary>
        public static SysOptionGoodsAutoClassifier LoadSettings()
        {
            var xmldoc = new XmlDocument();
            xmldoc.LoadXml(SysOption.GetValue("GOODS_CLASSIFIER_AUTOMATICALLY_CREATING"));
            var xmlNode = xmldoc.SelectSingleNode("XML");

            var settings = new SysOptionGoodsAutoClassifier
            {
                CheckCountry = Utils.GetBool(xmlNode, "CHECKCOUNTRY"),
                CheckProducer = Utils.GetBool(xmlNode, "CHECKPRODUCER"),
                Percent = Utils.GetDecimal(xmlNode, "PERCENT"),
                UseReady = Utils.GetBool(xmlNode, "USEREDY"),
                СheckActiveSubstance = Utils.GetBool(xmlNode, "CHECKACTIVESUBSTANCE"),
                СheckDoze = Utils.GetBool(xmlNode, "CHECKDOZE"),
                NameFormatIndex = Utils.GetInt(xmlNode, "NAMEFORMATINDEX"),
                Producer = Utils.GetLong(xmlNode, "PRODUCER"),
                Country = Utils.GetLong(xmlNode, "COUNTRY")
            };

            return settings;
        }

        /// <summary>
        /// string.Format uses the current culture, so booleans become True or False and numbers
        /// follow the culture's formatting.
        /// </summary>
        private static string SettingsToXmlValue(SysOptionGoodsAutoClassifier settings)
        {
            var xmlValue = string.Format(
                SettingsPattern, settings.Percent, 
                settings.СheckDoze, 
                settings.СheckActiveSubstance, 
                settings.UseReady, 
                settings.CheckProducer, 
                settings.CheckCountry, 
                settings.NameFormatIndex,
                settings.Producer,
                settings.Country);
            return xmlValue;
        }

        /// <summary>
        /// Runs the save-all procedure on the shared connection with no timeout and no parameters.
        /// </summary>
        public static void SaveAll()
        {
            var query = new SqlCommand("DBO.GOODS_AUTO_CLASSIFIER_SAVE_ALL", sqlConnection)
            {
                CommandTimeout = 0,
                CommandType = CommandType.StoredProcedure
            };
            query.ExecuteNonQuery();
            query.Dispose();
        }
    }
}
