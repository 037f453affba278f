/*
 * Maps a set of reference tables from a source query onto EXT_DCT_* targets, one pair of classes
 * per table. The row class reads one source record from an IDataReader by the source query's
 * column aliases, converting each value through ConvertUtils, and its ToXml writes the values back
 * out as child nodes named after the target columns. The table class supplies that source SELECT,
 * the target table name, a description, a save procedure name, a packet size and an optional SQL
 * script, and its CreateRow returns a fresh row of the matching type for FromReader to fill.
 * Substance and ATX are plain holders with no such mapping.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Core;


namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    /// <summary>
    /// Plain data holder with a long identifier and two name strings; no reader or XML mapping is
    /// attached to it.
    /// </summary>
    public class Substance
    {
        private long id_substance;
        public long ID_SUBSTANCE
        {
            get { return id_substance; }
            set { id_substance = value; }
        }

        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        private string name_lat;
        public string NAME_LAT
        {
            get { return name_lat; }
            set { name_lat = value; }
        }
    }
    /// <summary>
    /// Plain holder pairing a long classifier id with a name, the same shape as the classifier
    /// fields carried on EXT_DCT_ATC_ROW.
    /// </summary>
    public class ATX
    {
        private long id_ats_classifier;
        public long ID_ATS_CLASSIFIER
        {
            get { return id_ats_classifier; }
            set { id_ats_classifier = value; }
        }

        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
    }

    /// <summary>
    /// Row for the ATC table; besides the three source fields it carries classifier link and
    /// display fields that FromReader never sets, so they keep their defaults unless assigned
    /// elsewhere.
    /// </summary>
    public class EXT_DCT_ATC_ROW : TableRowForImport, ITableEditorItem, ISynchronizeBusinessObject
    {
        /// <summary>
        /// Single backing store for both ATCNX and Id, so the two always read the same value.
        /// </summary>
        private int atcnx;
        public int ATCNX
        {
            get { return atcnx; }
            set { atcnx = value; }
        }

        /// <summary>
        /// Long view of ATCNX for the row interfaces; the setter narrows with an explicit int cast,
        /// so a value outside the int range does not come back unchanged.
        /// </summary>
        public long Id
        {
            get { return atcnx; } 
            set { atcnx =(int) value; } 
            
        }

        private string atc_name;
        public string ATC_NAME
        {
            get { return atc_name; }
            set { atc_name = value; }
        }

        private string atc_code;
        public string ATC_CODE
        {
            get { return atc_code; }
            set { atc_code = value; }
        }


        /// <summary>
        /// Nullable, so an unassigned classifier link stays null instead of zero; it is the only
        /// classifier field that ToXml writes.
        /// </summary>
        private long? id_ats_classifier;
        public long? ID_ATS_CLASSIFIER
        {
            get { return id_ats_classifier; }
            set { id_ats_classifier = value; }
        }

        private string ats_classifier_name;
        public string ATS_CLASSIFIER_NAME
        {
            get { return ats_classifier_name; }
            set { ats_classifier_name = value; }
        }

        private string ats_classifier_mnemocode;
        public string ATS_CLASSIFIER_MNEMOCODE
        {
            get { return ats_classifier_mnemocode; }
            set { ats_classifier_mnemocode = value; }
        }
        /// <summary>
        /// Reads the three aliases produced by EXT_DCT_ATC.DataSourceQuery (ATCNx, ATCNmR,
        /// ATCCode); renaming an alias in that query requires the same rename here.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            // The source query has no null filter, so a null ATCNx becomes null from GetInt and
            // then 0 through the fallback.
            ATCNX = ConvertUtils.GetInt(reader["ATCNx"]) ?? 0;
            ATC_NAME = ConvertUtils.GetString(reader["ATCNmR"]);
            ATC_CODE = ConvertUtils.GetString(reader["ATCCode"]);
        }

        /// <summary>
        /// Tags use the target column names, not the source aliases; the classifier name and
        /// mnemocode are not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "ATCNX", ATCNX);
            UtilsLocal.AddNodeForNull(root, "ATC_NAME", ATC_NAME);
            UtilsLocal.AddNodeForNull(root, "ATC_CODE", ATC_CODE);

            UtilsLocal.AddNodeForNull(root, "ID_ATS_CLASSIFIER", ID_ATS_CLASSIFIER);
        }


    }

    /// <summary>
    /// Table definition for the ATC import; CreateRow hands out EXT_DCT_ATC_ROW, the type whose
    /// FromReader matches this query's aliases.
    /// </summary>
    public class EXT_DCT_ATC : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_ATC_ROW();
        }

        public string DataSourceQuery()
        {
            // string.Format with no arguments returns the text unchanged, but any literal brace
            // added to the SQL would have to be doubled. Left caps ATCNmR at 150 characters, and
            // ATCCode at 10 after trimming spaces.
            return string.Format(@"
SELECT 
    ATCNm.ATCNx, 
    Left([ATCNm].[ATCNmR],150) AS ATCNmR, 
    Left(Trim([ATCNm].[ATCCode]),10) AS ATCCode
FROM ATCNm;
");
        }

        public string TableName()
        {
            return "EXT_DCT_ATC";
        }

        public string TableDescription()
        {
            return "Справочник АТС";
        }

        /// <summary>
        /// Follows the USP_&lt;table&gt;_IMPORT_SAVE naming used by every table class here, so a
        /// new table class would keep the same pattern.
        /// </summary>
        public string ImportProcName()
        {
            return "USP_EXT_DCT_ATC_IMPORT_SAVE";
        }
        /// <summary>
        /// Returns 1000, the value six of the nine table classes use; BAD uses 50, and DRUG_DOS and
        /// INN use 500.
        /// </summary>
        public int PacketSize()
        {
            return 1000;    
        }


        /// <summary>
        /// Null means no script; only BAD and BAD_2_CLASS return one.
        /// </summary>
        public string ScriptBeforeImport()
        {
            return null;
        }
    }


    /// <summary>
    /// Row for registered BAD records; numeric and date fields are nullable and text fields come
    /// through GetString, so missing source values arrive as null or empty rather than failing.
    /// </summary>
    public class EXT_DCT_BAD_ROW : TableRowForImport
    {
        private int? badnx;
        public int? BADNX
        {
            get { return badnx; }
            set { badnx = value; }
        }

        private string mnfsum;
        public string MNFSUM
        {
            get { return mnfsum; }
            set { mnfsum = value; }
        }

        /// <summary>
        /// Non-nullable and touched by neither FromReader nor ToXml, so it stays 0 unless assigned
        /// elsewhere; the matching target column is the one ScriptBeforeImport of EXT_DCT_BAD
        /// clears.
        /// </summary>
        private int id_ext_dct_mnf_sum;
        public int ID_EXT_DCT_MNF_SUM
        {
            get { return id_ext_dct_mnf_sum; }
            set { id_ext_dct_mnf_sum = value; }
        }
        
        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Nullable, because GetDate yields null both for a missing value and for a string it
        /// cannot parse.
        /// </summary>
        private DateTime? reg_date;
        public DateTime? REG_DATE
        {
            get { return reg_date; }
            set { reg_date = value; }
        }

        private string reg_number;
        public string REG_NUMBER
        {
            get { return reg_number; }
            set { reg_number = value; }
        }

        /// <summary>
        /// Kept as text rather than a date: the query only truncates it to 10 characters and no
        /// parsing is done.
        /// </summary>
        private string expire_date;
        public string EXPIRE_DATE
        {
            get { return expire_date; }
            set { expire_date = value; }
        }

        private string indication;
        public string INDICATION
        {
            get { return indication; }
            set { indication = value; }
        }

        private string contr_indication;
        public string CONTR_INDICATION
        {
            get { return contr_indication; }
            set { contr_indication = value; }
        }

        private string packbad;
        public string PACKBAD
        {
            get { return packbad; }
            set { packbad = value; }
        }

        private string dose;
        public string DOSE
        {
            get { return dose; }
            set { dose = value; }
        }

        private string composition;
        public string COMPOSITION
        {
            get { return composition; }
            set { composition = value; }
        }

        /// <summary>
        /// Reads the eleven aliased columns of BAD_ALL; BADNm, RegBAD and RegDos land in NAME,
        /// REG_NUMBER and DOSE, so source and XML names differ for those fields.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            BADNX = ConvertUtils.GetInt(reader["BadNx"]);
            MNFSUM = ConvertUtils.GetString(reader["MnfSum"]);
            NAME = ConvertUtils.GetString(reader["BADNm"]);
            // GetDate accepts a DateTime directly or parses a string; anything else leaves
            // REG_DATE null.
            REG_DATE = ConvertUtils.GetDate(reader["RegDate"]);
            REG_NUMBER = ConvertUtils.GetString(reader["RegBAD"]);
            EXPIRE_DATE = ConvertUtils.GetString(reader["ExpireDate"]);
            INDICATION = ConvertUtils.GetString(reader["Indication"]);
            CONTR_INDICATION = ConvertUtils.GetString(reader["Contrindication"]);
            PACKBAD = ConvertUtils.GetString(reader["PackBAD"]);
            DOSE = ConvertUtils.GetString(reader["RegDos"]);
            COMPOSITION = ConvertUtils.GetString(reader["Composition"]);
        }

        /// <summary>
        /// Emits every field FromReader fills, in the same order; ID_EXT_DCT_MNF_SUM is not
        /// emitted.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "BADNX", BADNX);
            UtilsLocal.AddNodeForNull(root, "MNFSUM", MNFSUM);
            UtilsLocal.AddNodeForNull(root, "NAME", NAME);
            UtilsLocal.AddNodeForNull(root, "REG_DATE", REG_DATE);
            UtilsLocal.AddNodeForNull(root, "REG_NUMBER", REG_NUMBER);
            UtilsLocal.AddNodeForNull(root, "EXPIRE_DATE", EXPIRE_DATE);
            UtilsLocal.AddNodeForNull(root, "INDICATION", INDICATION);
            UtilsLocal.AddNodeForNull(root, "CONTR_INDICATION", CONTR_INDICATION);
            UtilsLocal.AddNodeForNull(root, "PACKBAD", PACKBAD);
            UtilsLocal.AddNodeForNull(root, "DOSE", DOSE);
            UtilsLocal.AddNodeForNull(root, "COMPOSITION", COMPOSITION);
        }
    }


    /// <summary>
    /// Table definition for registered BAD records, the only one here with both a reduced packet
    /// size and an update script.
    /// </summary>
    public class EXT_DCT_BAD : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_BAD_ROW();
        }

        public string DataSourceQuery()
        {
            // Truncation widths differ per column, from 10 for ExpireDate up to 1780 and 1800 for
            // the long text columns, and only MnfSum is trimmed before truncation.
            return string.Format(@"
SELECT 
    BAD_ALL.BADNx,
    Left(Trim([BAD_ALL].[MnfSum]),250) AS MnfSum, 
    Left([BAD_ALL].[BADNm],255) AS BADNm, 
    BAD_ALL.RegDate AS RegDate, 
    Left([BAD_ALL].[RegBAD],50) AS RegBAD, 
    Left([BAD_ALL].[ExpireDate],10) AS ExpireDate, 
    Left([BAD_ALL].[Indication],1780) AS Indication, 
    Left([BAD_ALL].[ContrIndication],1780) AS ContrIndication, 
    Left([BAD_ALL].[PackBAD],250) AS PackBAD, 
    Left([BAD_ALL].[RegDos],1800) AS RegDos, 
    Left([BAD_ALL].[Composition],1800) AS Composition
FROM BAD_ALL;
");
        }

        public string TableName()
        {
            return "EXT_DCT_BAD";
        }

        public string TableDescription()
        {
            return "Зарегистрированные БАДы";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_BAD_IMPORT_SAVE";
        }

        /// <summary>
        /// Returns 50, the smallest packet size among these tables; each row carries four text
        /// columns of up to 1780 to 1800 characters.
        /// </summary>
        public int PacketSize()
        {
            return 50;
        }


        public string ScriptBeforeImport()
        {
            // Sets ID_EXT_DCT_MNF_SUM to NULL on every target row that has one, so no link value
            // from earlier data remains; the WHERE clause limits the update to rows where it is
            // set.
            return @"UPDATE EXT_DCT_BAD SET ID_EXT_DCT_MNF_SUM = NULL WHERE ID_EXT_DCT_MNF_SUM IS NOT NULL";
        }
    }


    /// <summary>
    /// Link row pairing a class id with a BAD id; both are nullable, although the source query
    /// already drops pairs with a missing id.
    /// </summary>
    public class EXT_DCT_BAD_2_CLASS_ROW : TableRowForImport
    {
        private int? classnx;
        public int? CLASSNX
        {
            get { return classnx; }
            set { classnx = value; }
        }

        private int? badnx;
        public int? BADNX
        {
            get { return badnx; }
            set { badnx = value; }
        }

        /// <summary>
        /// Column names must match the two unaliased columns selected from BADClass.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            CLASSNX = ConvertUtils.GetInt(reader["ClassNx"]);
            BADNX = ConvertUtils.GetInt(reader["BadNx"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "CLASSNX", CLASSNX);
            UtilsLocal.AddNodeForNull(root, "BADNX", BADNX);
        }

        
    }


    /// <summary>
    /// Table definition for BAD-to-class links; unlike most tables here, its ScriptBeforeImport
    /// empties the target table.
    /// </summary>
    public class EXT_DCT_BAD_2_CLASS : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_BAD_2_CLASS_ROW();
        }

        public string DataSourceQuery()
        {
            // Drops pairs with a missing id and groups by both columns, so each distinct (ClassNx,
            // BadNx) pair appears once; two source rows (3, 7) and (3, 7) collapse to a single
            // row.
            return string.Format(@"
SELECT BADClass.ClassNx, BADClass.BadNx
FROM BADClass
WHERE (((BADClass.ClassNx) Is Not Null) AND ((BADClass.BadNx) Is Not Null))
GROUP BY BADClass.ClassNx, BADClass.BadNx;
");
        }

        public string TableName()
        {
            return "EXT_DCT_BAD_2_CLASS";
        }

        public string TableDescription()
        {
            return "БАДы в классах БАДов";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_BAD_2_CLASS_IMPORT_SAVE";
        }

        public int PacketSize()
        {
            return 1000;
        }


        public string ScriptBeforeImport()
        {
            // Interpolation builds the statement from TableName(), giving "DELETE
            // EXT_DCT_BAD_2_CLASS", which removes every existing row of the target table; changing
            // TableName changes this script too.
            return $"DELETE {TableName()}";
        }
    }


    /// <summary>
    /// Row for BAD classes: a nullable id, a name capped at 200 characters by the query, and
    /// ClassPrv read as a nullable int.
    /// </summary>
    public class EXT_DCT_BAD_CLASS_ROW : TableRowForImport
    {
        private int? classnx;
        public int? CLASSNX
        {
            get { return classnx; }
            set { classnx = value; }
        }

        private string classnm;
        public string CLASSNM
        {
            get { return classnm; }
            set { classnm = value; }
        }

        private int? classprv;
        public int? CLASSPRV
        {
            get { return classprv; }
            set { classprv = value; }
        }

        /// <summary>
        /// Reads the three columns of BADClassNm under their original names; only ClassNm is
        /// aliased, to the same name.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            CLASSNX = ConvertUtils.GetInt(reader["ClassNx"]);
            CLASSNM = ConvertUtils.GetString(reader["ClassNm"]);
            CLASSPRV = ConvertUtils.GetInt(reader["ClassPrv"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "CLASSNX", CLASSNX);
            UtilsLocal.AddNodeForNull(root, "CLASSNM", CLASSNM);
            UtilsLocal.AddNodeForNull(root, "CLASSPRV", CLASSPRV);
        }
    }


    public class EXT_DCT_BAD_CLASS : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_BAD_CLASS_ROW();
        }

        public string DataSourceQuery()
        {
            // Reads every row of BADClassNm with no null filter, so a null ClassNx reaches CLASSNX
            // as null.
            return string.Format(@"
SELECT BADClassNm.ClassNx, Left([BADClassNm].[ClassNm],200) AS ClassNm, BADClassNm.ClassPrv
FROM BADClassNm;
");
        }

        public string TableName()
        {
            return "EXT_DCT_BAD_CLASS";
        }

        public string TableDescription()
        {
            return "Классы БАДов";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_BAD_CLASS_IMPORT_SAVE";
        }

        public int PacketSize()
        {
            return 1000;
        }


        public string ScriptBeforeImport()
        {
            return null;
        }
    }



    /// <summary>
    /// Row for countries: a nullable id and the CountryR text.
    /// </summary>
    public class EXT_DCT_COUNTRY_ROW : TableRowForImport
    {
        private int? countrynx;
        public int? COUNTRYNX
        {
            get { return countrynx; }
            set { countrynx = value; }
        }

        private string countryr;
        public string COUNTRYR
        {
            get { return countryr; }
            set { countryr = value; }
        }

        public void FromReader(IDataReader reader)
        {
            COUNTRYNX = ConvertUtils.GetInt(reader["CountryNx"]);
            COUNTRYR = ConvertUtils.GetString(reader["CountryR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "COUNTRYNX", COUNTRYNX);
            UtilsLocal.AddNodeForNull(root, "COUNTRYR", COUNTRYR);
        }
    }


    public class EXT_DCT_COUNTRY : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_COUNTRY_ROW();
        }

        public string DataSourceQuery()
        {
            // CountryR is capped at 50 characters, and no rows are filtered.
            return string.Format(@"
SELECT Country.CountryNx, Left([Country].[CountryR],50) AS CountryR
FROM Country;
");
        }

        public string TableName()
        {
            return "EXT_DCT_COUNTRY";
        }

        public string TableDescription()
        {
            return "Страны";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_COUNTRY_IMPORT_SAVE";
        }

        public int PacketSize()
        {
            return 1000;
        }

        public string ScriptBeforeImport()
        {
            return null;
        }
    }


    /// <summary>
    /// Row for dosage records; two of its flags are computed in the source query rather than read
    /// from stored columns, and both are non-nullable bools.
    /// </summary>
    public class EXT_DCT_DRUG_DOS_ROW : TableRowForImport
    {
        /// <summary>
        /// Filled from the DrugDosNx column but written under the DRUGDNX tag by ToXml.
        /// </summary>
        private int? drugdnx;
        public int? DRUGDNX
        {
            get { return drugdnx; }
            set { drugdnx = value; }
        }

        private int? regnx;
        public int? REGNX
        {
            get { return regnx; }
            set { regnx = value; }
        }

        private int? instrnx;
        public int? INSTRNX
        {
            get { return instrnx; }
            set { instrnx = value; }
        }

        private string atc_code;
        public string ATC_CODE
        {
            get { return atc_code; }
            set { atc_code = value; }
        }

        /// <summary>
        /// Plain bool: the query's IIf produces True or False for every row, so a null source value
        /// arrives as False rather than null.
        /// </summary>
        private bool sign_jvnls;
        public bool SIGN_JVNLS
        {
            get { return sign_jvnls; }
            set { sign_jvnls = value; }
        }

        private bool sign_pkkn;
        public bool SIGN_PKKN
        {
            get { return sign_pkkn; }
            set { sign_pkkn = value; }
        }

        private int? phgrnx;
        public int? PHGRNX
        {
            get { return phgrnx; }
            set { phgrnx = value; }
        }

        private int? drugfmnx;
        public int? DRUGFMNX
        {
            get { return drugfmnx; }
            set { drugfmnx = value; }
        }

        private int? storecondnx;
        public int? STORECONDNX
        {
            get { return storecondnx; }
            set { storecondnx = value; }
        }

        public void FromReader(IDataReader reader)
        {
            // Column names must match the query aliases, including the computed SIGN_JVNLS and
            // SIGN_PKKN.
            DRUGDNX = ConvertUtils.GetInt(reader["DrugDosNx"]);
            REGNX = ConvertUtils.GetInt(reader["RegNx"]);
            INSTRNX = ConvertUtils.GetInt(reader["InstrNx"]);
            ATC_CODE = ConvertUtils.GetString(reader["ATCCode"]);
            // GetBool returns a bool value as is; any other value goes through Convert.ToBoolean.
            SIGN_JVNLS = ConvertUtils.GetBool(reader["SIGN_JVNLS"]);
            SIGN_PKKN = ConvertUtils.GetBool(reader["SIGN_PKKN"]);
            PHGRNX = ConvertUtils.GetInt(reader["PhGrNx"]);
            DRUGFMNX = ConvertUtils.GetInt(reader["DrugFmNx"]);
            STORECONDNX = ConvertUtils.GetInt(reader["StoreCondNx"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "DRUGDNX", DRUGDNX);
            UtilsLocal.AddNodeForNull(root, "REGNX", REGNX);
            UtilsLocal.AddNodeForNull(root, "INSTRNX", INSTRNX);
            UtilsLocal.AddNodeForNull(root, "ATC_CODE", ATC_CODE);
            UtilsLocal.AddNodeForNull(root, "SIGN_JVNLS", SIGN_JVNLS);
            UtilsLocal.AddNodeForNull(root, "SIGN_PKKN", SIGN_PKKN);
            UtilsLocal.AddNodeForNull(root, "PHGRNX", PHGRNX);
            UtilsLocal.AddNodeForNull(root, "DRUGFMNX", DRUGFMNX);
            UtilsLocal.AddNodeForNull(root, "STORECONDNX", STORECONDNX);
        }
    }

    public class EXT_DCT_DRUG_DOS : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_DRUG_DOS_ROW();
        }

        public string DataSourceQuery()
        {
            // SIGN_JVNLS is true only when Life equals 1; SIGN_PKKN is true only when Poison
            // exactly matches one of the seven listed codes, so any other or null value gives
            // False. ATCCode is trimmed and capped at 10 characters, as in the ATC query.
            return string.Format(@"
SELECT DrugDos.DrugDosNx, DrugDos.RegNx, DrugDos.InstrNx, 
    Left(Trim([DrugDos].[ATCCode]),10) AS ATCCode, 
    IIf([Life]=1,True,False) AS SIGN_JVNLS, 
    IIf([Poison]='НI' Or [Poison]='НI/II' Or [Poison]='НII' Or [Poison]='ПI' Or [Poison]='ПII' Or [Poison]='ПII/III' Or [Poison]='ПIII',True,False) AS SIGN_PKKN, 
    DrugDos.PhGrNx, DrugDos.DrugFmNx, DrugDos.StoreCondNx
FROM DrugDos;
");
        }

        public string TableName()
        {
            return "EXT_DCT_DRUG_DOS";
        }

        public string TableDescription()
        {
            return "Дозировки и лекформы";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_DRUG_DOS_IMPORT_SAVE";
        }

        /// <summary>
        /// Returns 500, half the packet size most of these tables use.
        /// </summary>
        public int PacketSize()
        {
            return 500;
        }


        public string ScriptBeforeImport()
        {
            return null;
        }
    }


    /// <summary>
    /// Row for drug forms: a nullable id plus a name read from DrugFmNmR.
    /// </summary>
    public class EXT_DCT_DRUG_FORM_ROW : TableRowForImport
    {
        private int? drugfmnx;
        public int? DRUGFMNX
        {
            get { return drugfmnx; }
            set { drugfmnx = value; }
        }

        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// NAME is filled from the DrugFmNmR alias, so the source and XML names differ.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            DRUGFMNX = ConvertUtils.GetInt(reader["DrugFmNx"]);
            NAME = ConvertUtils.GetString(reader["DrugFmNmR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "DRUGFMNX", DRUGFMNX);
            UtilsLocal.AddNodeForNull(root, "NAME", NAME);
        }
    }


    public class EXT_DCT_DRUG_FORM : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_DRUG_FORM_ROW();
        }

        public string DataSourceQuery()
        {
            // DrugFmNmR is capped at 150 characters, and no rows are filtered.
            return string.Format(@"
SELECT DrugFm.DrugFmNx, Left([DrugFm].[DrugFmNmR],150) AS DrugFmNmR
FROM DrugFm;
");
        }

        public string TableName()
        {
            return "EXT_DCT_DRUG_FORM";
        }

        public string TableDescription()
        {
            return "Лекарственные формы";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_DRUG_FORM_IMPORT_SAVE";
        }

        public int PacketSize()
        {
            return 1000;
        }

        public string ScriptBeforeImport()
        {
            return null;
        }
    }



    /// <summary>
    /// Row with a nullable id and text read from the ExpiTerm table.
    /// </summary>
    public class EXT_DCT_EXPITERM_ROW : TableRowForImport
    {
        private int? expitermnx;
        public int? EXPITERMNX
        {
            get { return expitermnx; }
            set { expitermnx = value; }
        }

        private string expitermr;
        public string EXPITERMR
        {
            get { return expitermr; }
            set { expitermr = value; }
        }

        public void FromReader(IDataReader reader)
        {
            EXPITERMNX = ConvertUtils.GetInt(reader["ExpiTermNx"]);
            EXPITERMR = ConvertUtils.GetString(reader["ExpiTermR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "EXPITERMNX", EXPITERMNX);
            UtilsLocal.AddNodeForNull(root, "EXPITERMR", EXPITERMR);
        }
    }


    public class EXT_DCT_EXPITERM : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_EXPITERM_ROW();
        }

        public string DataSourceQuery()
        {
            // Drops rows with a null ExpiTermNx and caps ExpiTermR at 200 characters.
            return string.Format(@"
SELECT [ExpiTerm].ExpiTermNx, Left([ExpiTerm].[ExpiTermR],200) AS ExpiTermR
FROM [ExpiTerm]
WHERE ((([ExpiTerm].ExpiTermNx) Is Not Null));
");
        }

        public string TableName()
        {
            return "EXT_DCT_EXPITERM";
        }

        public string TableDescription()
        {
            return "Справочник сроков годности";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_EXPITERM_IMPORT_SAVE";
        }

        public int PacketSize()
        {
            return 1000;
        }

        public string ScriptBeforeImport()
        {
            return null;
        }
    }


    /// <summary>
    /// Row for the INN table; like the ATC row it implements the row-editor interfaces and carries
    /// substance link and display fields that FromReader leaves unset.
    /// </summary>
    public class EXT_DCT_INN_ROW : TableRowForImport, ITableEditorItem, ISynchronizeBusinessObject
    {
        private int innnx;
        public int INNNX
        {
            get { return innnx; }
            set { innnx = value; }
        }

        /// <summary>
        /// Long alias over the same field as INNNX; the setter narrows with an explicit int cast,
        /// so values beyond the int range do not round-trip.
        /// </summary>
        public long Id
        {
            get { return innnx; }
            set { innnx = (int)value; }

        }

        private string innr;
        public string INNR
        {
            get { return innr; }
            set { innr = value; }
        }

        private string inne;
        public string INNE
        {
            get { return inne; }
            set { inne = value; }
        }

        /// <summary>
        /// The property spelling ID_SUBSTANSE differs from the field; neither FromReader nor ToXml
        /// touches it.
        /// </summary>
        private long? id_substance;
        public long? ID_SUBSTANSE
        {
            get { return id_substance; }
            set { id_substance = value; }
        }

        private string substance_name;
        public string SUBSTANCE_NAME
        {
            get { return substance_name; }
            set { substance_name = value; }
        }

        private string substance_name_lat;
        public string SUBSTANCE_NAME_LAT
        {
            get { return substance_name_lat; }
            set { substance_name_lat = value; }
        }

        private string substance_mnemocode;
        public string SUBSTANCE_MNEMOCODE
        {
            get { return substance_mnemocode; }
            set { substance_mnemocode = value; }
        }


        private string substance_federal_code;
        public string SUBSTANCE_FEDERAL_CODE
        {
            get { return substance_federal_code; }
            set { substance_federal_code = value; }
        }

        /// <summary>
        /// Reads the three aliases from the INN query: InnNx, InnR and InnE.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            // Because the query excludes null InnNx, GetInt does not return null for its rows and
            // the 0 fallback applies only to rows from other sources.
            INNNX = ConvertUtils.GetInt(reader["InnNx"]) ?? 0;
            INNR = ConvertUtils.GetString(reader["InnR"]);
            INNE = ConvertUtils.GetString(reader["InnE"]);
        }

        /// <summary>
        /// INNNX goes through UtilsLocal.AddNodeForNull, while the two names use the AddNodeEx
        /// extension method on XmlNode; the substance fields are not written.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            UtilsLocal.AddNodeForNull(node, "INNNX", INNNX);
            node.AddNodeEx("INNR", INNR);
            node.AddNodeEx("INNE", INNE);
        }


    }

    

    /// <summary>
    /// Table definition for the INN import.
    /// </summary>
    public class EXT_DCT_INN : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_INN_ROW();
        }

        public string DataSourceQuery()
        {
            // Excludes rows with a null InnNx and caps both name columns at 150 characters.
            return string.Format(@"
SELECT Inn.InnNx, 
    Left([Inn].[InnR], 150) AS InnR, 
    Left([Inn].[InnE], 150) AS InnE
FROM Inn
WHERE (((Inn.InnNx) Is Not Null));");
        }

        public string TableName()
        {
            return "EXT_DCT_INN";
        }

        public string TableDescription()
        {
            return "Действующие вещества";
        }

        public string ImportProcName()
        {
            return "USP_EXT_DCT_INN_IMPORT_SAVE";
        }

        /// <summary>
        /// Returns 500, the same as DRUG_DOS.
        /// </summary>
        public int PacketSize()
        {
            return 500;
        }


        public string ScriptBeforeImport()
        {
            return null;
        }
    }
}
