/*
 * Holds one contractor row as plain settable properties and supplies a SQL Server script for a
 * temporary table #T whose columns mirror most of those properties. The class has no logic of its
 * own. Callers set and read the values, and GetTempTableScript is static, so the script can be had
 * without an instance. Column nullability follows the property types: non-nullable properties such
 * as ID_CONTRACTOR_GLOBAL, IS_COMITTENT and SNO sit on NOT NULL columns, while the Nullable ones
 * sit on NULL columns.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CONTRACTOR : IBaseRepl2Entity
    {
        /// <summary>
        /// NAME is the only text column that the script declares NOT NULL, with room for 255
        /// characters, although the property itself accepts null.
        /// </summary>
        public string NAME { get; set; }
        public string FULL_NAME { get; set; }
        public string INN { get; set; }
        public string ADDRESS { get; set; }
        public string PHONE { get; set; }
        public string OKPO { get; set; }
        public string OKONH { get; set; }
        public string KPP { get; set; }
        public string EMAIL { get; set; }
        public string BANK { get; set; }
        public string CORR_BANK { get; set; }
        public string ACCOUNT { get; set; }
        public string BANK_ADDRESS { get; set; }
        public string CORR_ACCOUNT { get; set; }
        public string BIK { get; set; }
        public string MNEMOCODE { get; set; }
        /// <summary>
        /// COD_ID, Depts and A_COD are nullable longs paired with bigint NULL columns.
        /// </summary>
        public Nullable<long> COD_ID { get; set; }
        public string COD_OUT_ID { get; set; }
        /// <summary>
        /// Nullable&lt;char&gt; pairs with the char(1) column, so the column holds one character or
        /// null.
        /// </summary>
        public Nullable<char> COD_Source { get; set; }
        public Nullable<long> Depts { get; set; }
        public string FO_OGRN { get; set; }
        public Nullable<long> A_COD { get; set; }
        /// <summary>
        /// The three date stamps map to datetime columns, and that SQL type starts in 1753, a
        /// narrower range than DateTime covers.
        /// </summary>
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public Nullable<System.DateTime> INSERTDATE { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        /// <summary>
        /// This is a non-nullable Guid because the script makes ID_CONTRACTOR_GLOBAL the clustered
        /// primary key of #T. Every staged row needs one, and a second row with the same value
        /// cannot be inserted.
        /// </summary>
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string CODE { get; set; }
        public Nullable<bool> MAKE_SCHET_FACTURA { get; set; }
        public string DIRECTOR_FIO { get; set; }
        public string BUH_FIO { get; set; }
        public Nullable<System.Guid> ID_MOL { get; set; }
        public Nullable<bool> CHECK_CONTRACTS { get; set; }
        public Nullable<bool> USE_VAT { get; set; }
        public string NAME_PREFIX { get; set; }
        public string NAME_SUFFIX { get; set; }
        public string TAX_REG_CERT { get; set; }
        public string UR_ADDRESS { get; set; }
        public string CONTRACT_NAME { get; set; }
        public string LEGAL_PERS_SHORT { get; set; }
        public string LEGAL_PERS { get; set; }
        public string DIRECTOR_DOC { get; set; }
        public string BUH_DOC { get; set; }
        public Nullable<bool> IS_FILIAL { get; set; }
        public string FILIAL_NAME { get; set; }
        public Nullable<bool> CHECK_CRC { get; set; }
        public string DOC_PREFIX { get; set; }
        public string SBIS_CODE { get; set; }
        /// <summary>
        /// IS_COMITTENT and IS_WHOLESALE_MARKUP_ONLY are plain bool because their columns are bit
        /// NOT NULL, so an unset instance carries false.
        /// </summary>
        public bool IS_COMITTENT { get; set; }
        public Nullable<System.Guid> ID_CONTRACTOR_PARENT_GLOBAL { get; set; }
        public string BREND { get; set; }
        public bool IS_WHOLESALE_MARKUP_ONLY { get; set; }
        public Nullable<System.Guid> ID_REPLICATION_NETWORK { get; set; }
        public Nullable<bool> IS_MEMBER_OF_THE_EEC { get; set; }
        /// <summary>
        /// The column lines for KIZ_CODE, KIZ_SERVICE_HOST and KIZ_SERVICE_TYPE are commented out
        /// inside the SQL text, so #T has no columns for them.
        /// </summary>
        public string KIZ_CODE { get; set; }
        public string KIZ_SERVICE_HOST { get; set; }
        /// <summary>
        /// Nullable&lt;short&gt; matches smallint, holding day counts from -32768 to 32767, or
        /// null.
        /// </summary>
        public Nullable<short> DAYS_OF_DEFERRED_PAYMENT { get; set; }
        public Nullable<short> DAYS_OF_DELIVERY { get; set; }
        public string KIZ_SERVICE_TYPE { get; set; }
        /// <summary>
        /// SNO and EDM_OPERATOR_TYPE are non-nullable ints matching int NOT NULL columns, so each
        /// row carries a value, which is zero when never set.
        /// </summary>
        public int SNO { get; set; }
        /// <summary>
        /// KIZ_ACCEPTION_TYPE and MCOD, like BANK_INN and BANK_PHONE below, have no column at all
        /// in the #T script.
        /// </summary>
        public Nullable<short> KIZ_ACCEPTION_TYPE { get; set; }
        public string MCOD { get; set; }
        public int EDM_OPERATOR_TYPE { get; set; }
        public Nullable<System.DateTime> EDM_START_DATE { get; set; }
        public string EDM_EXTERNAL_ID { get; set; }
        public string EDM_BOX_ID { get; set; }
        public string EDM_DEPARTMENT_ID { get; set; }
        public Nullable<bool> TRUSTED_SUPPLIER { get; set; }
        public string BANK_INN { get; set; }
        public string BANK_PHONE { get; set; }
        /// <summary>
        /// Returns a fixed CREATE TABLE statement for the local temporary table #T. Lines starting
        /// with -- inside the verbatim string are SQL comments and create no columns. SQL Server
        /// scopes #T to the session, so running this while #T already exists in that session fails,
        /// and the other entity scripts here also create a table named #T.
        /// </summary>
        public static string GetTempTableScript()
        {
            // FILIAL_NAME, DOC_PREFIX and SBIS_CODE are the only nvarchar columns; every other
            // text column is varchar. DOC_PREFIX is the narrowest at 8 characters.
            return @"CREATE TABLE #T
            (
	[NAME] [varchar](255) NOT NULL,
	[FULL_NAME] [varchar](1000) NULL,
	[INN] [varchar](40) NULL,
	[ADDRESS] [varchar](1000) NULL,
	[PHONE] [varchar](1000) NULL,
	[OKPO] [varchar](40) NULL,
	[OKONH] [varchar](40) NULL,
	[KPP] [varchar](40) NULL,
	[EMAIL] [varchar](1000) NULL,
	[BANK] [varchar](300) NULL,
	[CORR_BANK] [varchar](300) NULL,
	[ACCOUNT] [varchar](100) NULL,
	[BANK_ADDRESS] [varchar](300) NULL,
	[CORR_ACCOUNT] [varchar](40) NULL,
	[BIK] [varchar](40) NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[COD_ID] [bigint] NULL,
	[COD_OUT_ID] [varchar](15) NULL,
	[COD_Source] [char](1) NULL,
	[Depts] [bigint] NULL,
	[FO_OGRN] [varchar](15) NULL,
	[A_COD] [bigint] NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[INSERTDATE] [datetime] NULL,
	[DATE_DELETED] [datetime] NULL,
	--[ID_FOLDER] [bigint] NULL,
	--[IMPORT_PROVIDER] [varchar](50) NULL,
	--[ESFI_EXPORT_PATH] [varchar](256) NULL,
	--[ESFI_CODE] [varchar](16) NULL,
	--[XML_DETAIL] [ntext] NULL,
	--[ID_PRICING_PRICING_MODEL] [bigint] NULL,
	--[INVOICE_LOADER_SETTINGS_FILE_NAME] [varchar](400) NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
	[CODE] [varchar](20) NULL,
	[MAKE_SCHET_FACTURA] [bit] NULL,
	[DIRECTOR_FIO] [varchar](300) NULL,
	[BUH_FIO] [varchar](300) NULL,
	--[INVOICE_ACCESS_POINT] [varchar](300) NULL,
	[ID_MOL] [uniqueidentifier] NULL,
	[CHECK_CONTRACTS] [bit] NULL,
	[USE_VAT] [bit] NULL,
	[NAME_PREFIX] [varchar](40) NULL,
	[NAME_SUFFIX] [varchar](40) NULL,
	[TAX_REG_CERT] [varchar](40) NULL,
	[UR_ADDRESS] [varchar](1000) NULL,
	[CONTRACT_NAME] [varchar](150) NULL,
	[LEGAL_PERS_SHORT] [varchar](256) NULL,
	[LEGAL_PERS] [varchar](256) NULL,
	--[EXPORT_ACCESS_POINT] [varchar](300) NULL,
	[DIRECTOR_DOC] [varchar](300) NULL,
	[BUH_DOC] [varchar](300) NULL,
	--[MED_LIC] [varchar](256) NULL,
	--[FARM_LIC] [varchar](256) NULL,
	--[LIC_2] [varchar](256) NULL,
	--[LIC_3] [varchar](256) NULL,
	--[MED_DATE] [datetime] NULL,
	--[FARM_DATE] [datetime] NULL,
	--[LIC2_DATE] [datetime] NULL,
	--[LIC3_DATE] [datetime] NULL,
	[IS_FILIAL] [bit] NULL,
	[FILIAL_NAME] [nvarchar](255) NULL,
	[CHECK_CRC] [bit] NULL,
	[DOC_PREFIX] [nvarchar](8) NULL,
	--[invoice_import_code] [varchar](60) NULL,
	[SBIS_CODE] [nvarchar](40) NULL,
	[IS_COMITTENT] [bit] NOT NULL,
	[ID_CONTRACTOR_PARENT_GLOBAL] [uniqueidentifier] NULL,
	--[ID_PRIMARY_ACCOUNT_EXTERNAL] [nvarchar](40) NULL,
	[BREND] [varchar](100) NULL,
	[IS_WHOLESALE_MARKUP_ONLY] [bit] NOT NULL,
	--[MED_BEGIN_DATE] [datetime] NULL,
	--[FARM_BEGIN_DATE] [datetime] NULL,
	[ID_REPLICATION_NETWORK] [uniqueidentifier] NULL,
	--[UPDATE_INFORM_ACCESS_POINT] [varchar](300) NULL,
	[IS_MEMBER_OF_THE_EEC] [bit] NULL,
	--[KIZ_CODE] [varchar](32) NULL,
	--[KIZ_SERVICE_HOST] [varchar](128) NULL,
	[DAYS_OF_DEFERRED_PAYMENT] [smallint] NULL,
	[DAYS_OF_DELIVERY] [smallint] NULL,
	--[KIZ_SERVICE_TYPE] [varchar](256) NULL,
	[SNO] [int] NOT NULL,
    [EDM_OPERATOR_TYPE] [int] NOT NULL,
    [EDM_START_DATE] [datetime] NULL,
    [EDM_EXTERNAL_ID] [varchar](100) NULL,
    [EDM_BOX_ID] [varchar](100) NULL,
    [EDM_DEPARTMENT_ID] [varchar](100) NULL,
    [TRUSTED_SUPPLIER] [bit] NULL
            )";
        }
    }
}
