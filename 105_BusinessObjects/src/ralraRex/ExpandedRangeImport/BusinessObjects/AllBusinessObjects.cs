/*
 * Defines how rows are pulled from a source database for import into EXT_DCT_* tables, with one
 * pair of classes per table. Each TableForImport class supplies the SELECT text to run against the
 * source, the target table name and a description, a save procedure name, a rows-per-packet count
 * and an optional script. Its CreateRow returns an empty object of the matching *_ROW class. That
 * row fills its properties from an IDataReader by looking up the column aliases the paired query
 * produces, then writes them as child elements named after the properties under a given XmlNode.
 * Query aliases, reader lookups and XML element names are three separate sets of names kept in
 * step by hand, so renaming an alias in one query needs the same change in that row's FromReader.
 */
using System;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using ralraRex.MetaData.Core;


namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    /// <summary>
    /// Holds one instruction record. The key is int? and the texts are strings, so each can hold
    /// null instead of being forced to 0 or empty.
    /// </summary>
    public class EXT_DCT_INSTR_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? instrnx;
        public int? INSTRNX
        {
            get { return instrnx; }
            set { instrnx = value; }
        }

        // [nvarchar(1000)]
        private String indication;
        public String INDICATION
        {
            get { return indication; }
            set { indication = value; }
        }

        // [nvarchar(1000)]
        private String contr_indication;
        public String CONTR_INDICATION
        {
            get { return contr_indication; }
            set { contr_indication = value; }
        }

        // [nvarchar(1000)]
        private String side_effect;
        public String SIDE_EFFECT
        {
            get { return side_effect; }
            set { side_effect = value; }
        }

        // [nvarchar(1000)]
        private String dose;
        public String DOSE
        {
            get { return dose; }
            set { dose = value; }
        }

        // [nvarchar(1000)]
        private String special_condition;
        public String SPECIAL_CONDITION
        {
            get { return special_condition; }
            set { special_condition = value; }
        }

        // [nvarchar(255)]
        private String composition;
        public String COMPOSITION
        {
            get { return composition; }
            set { composition = value; }
        }

        // [nvarchar(1000)]
        private String inter_action;
        public String INTER_ACTION
        {
            get { return inter_action; }
            set { inter_action = value; }
        }

        // [nvarchar(1000)]
        private String pharm_action;
        public String PHARM_ACTION
        {
            get { return pharm_action; }
            set { pharm_action = value; }
        }

        // [nvarchar(1000)]
        private String pharm_kinetics;
        public String PHARM_KINETICS
        {
            get { return pharm_kinetics; }
            set { pharm_kinetics = value; }
        }

        // [nvarchar(255)]
        private String _char;
        public String CHAR
        {
            get { return _char; }
            set { _char = value; }
        }

        #region IXmlOperator Members

        /// <summary>
        /// Reads by the aliases of EXT_DCT_INSTR.DataSourceQuery, not by property name: RegDos
        /// lands in DOSE, Chem in COMPOSITION, PhAct in PHARM_ACTION and Contrindication in
        /// CONTR_INDICATION. Standard data readers throw IndexOutOfRangeException for a column name
        /// the result does not contain, so the alias list and these lookups must change together.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            this.INSTRNX = ConvertUtils.GetInt(reader["InstrNx"]);
            this.INDICATION = ConvertUtils.GetString(reader["Indication"]);
            this.CONTR_INDICATION = ConvertUtils.GetString(reader["Contrindication"]);
            this.SIDE_EFFECT = ConvertUtils.GetString(reader["SideEffect"]);
            this.DOSE = ConvertUtils.GetString(reader["RegDos"]);
            this.SPECIAL_CONDITION = ConvertUtils.GetString(reader["Special"]);
            this.COMPOSITION = ConvertUtils.GetString(reader["Chem"]);
            this.INTER_ACTION = ConvertUtils.GetString(reader["Interact"]);
            this.PHARM_ACTION = ConvertUtils.GetString(reader["PhAct"]);
            this.PHARM_KINETICS = ConvertUtils.GetString(reader["PhKin"]);
            this.CHAR = ConvertUtils.GetString(reader["Char"]);
        }

        /// <summary>
        /// Emits one child element per property, named after the property (DOSE rather than
        /// RegDos), so whatever consumes the XML sees these names and never the source column
        /// names.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "INSTRNX", this.INSTRNX);
            UtilsLocal.AddNodeForNull(root, "INDICATION", this.INDICATION);
            UtilsLocal.AddNodeForNull(root, "CONTR_INDICATION", this.CONTR_INDICATION);
            UtilsLocal.AddNodeForNull(root, "SIDE_EFFECT", this.SIDE_EFFECT);
            UtilsLocal.AddNodeForNull(root, "DOSE", this.DOSE);
            UtilsLocal.AddNodeForNull(root, "SPECIAL_CONDITION", this.SPECIAL_CONDITION);
            UtilsLocal.AddNodeForNull(root, "COMPOSITION", this.COMPOSITION);
            UtilsLocal.AddNodeForNull(root, "INTER_ACTION", this.INTER_ACTION);
            UtilsLocal.AddNodeForNull(root, "PHARM_ACTION", this.PHARM_ACTION);
            UtilsLocal.AddNodeForNull(root, "PHARM_KINETICS", this.PHARM_KINETICS);
            UtilsLocal.AddNodeForNull(root, "CHAR", this.CHAR);
        }

        #endregion
    }
    public class EXT_DCT_INSTR : TableForImport
    {
        /// <summary>
        /// Each call returns a new, empty row object; the row classes keep no reference back to
        /// their table class.
        /// </summary>
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_INSTR_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Each long text column is cut with Left to 950 characters, and Chem and Char are cut
            // to 200, so every value stays below the nvarchar(1000) and nvarchar(255) sizes noted
            // on the row fields. Rows with a null InstrNx are excluded, so every row read here
            // carries a key.
            return (@"
SELECT INSTR_ALL.InstrNx, 
    Left([instr_all].[Indication],950) AS Indication, 
    Left([instr_all].[Contrindication],950) AS Contrindication, 
    Left([instr_all].[SideEffect],950) AS SideEffect, 
    Left([instr_all].[RegDos],950) AS RegDos, 
    Left([instr_all].[Special],950) AS Special, 
    Left([instr_all].[Chem],200) AS Chem, 
    Left([instr_all].[Interact],950) AS Interact, 
    Left([instr_all].[PhAct],950) AS PhAct, 
    Left([instr_all].[PhKin],950) AS PhKin, 
    Left([instr_all].[Char],200) AS [Char]
FROM INSTR_ALL
WHERE (((INSTR_ALL.InstrNx) Is Not Null));
");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_INSTR";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Инструкции";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_INSTR_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            // Smaller than the other tables because rows are large: eight columns of up to 950
            // characters plus two of up to 200 give at most 8,000 characters per row, so a packet
            // of 100 rows carries up to 800,000 characters of text.
            return 100;
        }

        public String ScriptBeforeImport()
        {
            // Null here, as for every table in this file except EXT_DCT_MNF_SUM, which returns a
            // DELETE statement.
            return null;
        }
    }
    /// <summary>
    /// Holds one distinct dosage text. The key property is never filled from the source.
    /// </summary>
    public class EXT_DCT_DOSAGE_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? id_ext_dct_dosage;
        public int? ID_EXT_DCT_DOSAGE
        {
            get { return id_ext_dct_dosage; }
            set { id_ext_dct_dosage = value; }
        }

        // [nvarchar(255)]
        private String name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            // Sets only NAME, from the MV alias. ID_EXT_DCT_DOSAGE stays null because the query
            // returns no id column.
            this.NAME = ConvertUtils.GetString(reader["MV"]);
        }

        public void ToXml(XmlNode root)
        {
            // Writes only the NAME element, so no dosage id appears in the XML.
            UtilsLocal.AddNodeForNull(root, "NAME", this.NAME);
        }

        #endregion
    }
    public class EXT_DCT_DOSAGE : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_DOSAGE_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Returns one row per distinct stored MV value that is neither null nor blank after
            // trimming, and the output text is trimmed. A value made only of spaces is dropped by
            // the WHERE. EXT_DCT_PACK applies the same Trim([Pack].[MV]) to produce its
            // DOSAGE_NAME.
            return (@"
SELECT Trim(([Pack].[MV])) AS MV
FROM Pack
WHERE (((Pack.MV) Is Not Null) AND ((Trim([MV]))<>''))
GROUP BY Pack.MV;");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_DOSAGE";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Справочник дозировок";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_DOSAGE_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 1000;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    /// <summary>
    /// Holds one manufacturer: MNFNX is the source key and MNFNMR is the name read from the MnfNmR
    /// alias.
    /// </summary>
    public class EXT_DCT_MNF_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? mnfnx;
        public int? MNFNX
        {
            get { return mnfnx; }
            set { mnfnx = value; }
        }

        // [nvarchar(500)]
        private String mnfnmr;
        public String MNFNMR
        {
            get { return mnfnmr; }
            set { mnfnmr = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            this.MNFNX = ConvertUtils.GetInt(reader["MnfNx"]);
            this.MNFNMR = ConvertUtils.GetString(reader["MnfNmR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "MNFNX", this.MNFNX);
            UtilsLocal.AddNodeForNull(root, "MNFNMR", this.MNFNMR);
        }

        #endregion
    }
    public class EXT_DCT_MNF : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_MNF_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Names are cut to 250 characters although the row field is sized nvarchar(500). Rows
            // without an MnfNx are excluded.
            return (@"
SELECT Mnf.MnfNx, Left([Mnf].[MnfNmR],250) AS MnfNmR
FROM Mnf
WHERE (((Mnf.MnfNx) Is Not Null));
");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_MNF";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Производители";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_MNF_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 1000;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    /// <summary>
    /// Unlike most rows here, the key is a plain int, so it reads 0 rather than null whenever
    /// nothing has set it.
    /// </summary>
    public class EXT_DCT_MNF_SUM_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int id_ext_dct_mnf_sum;
        public int ID_EXT_DCT_MNF_SUM
        {
            get { return id_ext_dct_mnf_sum; }
            set { id_ext_dct_mnf_sum = value; }
        }

        // [nvarchar(250)]
        private String mnfsum;
        public String MNFSUM
        {
            get { return mnfsum; }
            set { mnfsum = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            // Only MnfSum is read, because the query returns no id column.
            this.MNFSUM = ConvertUtils.GetString(reader["MnfSum"]);
        }

        public void ToXml(XmlNode root)
        {
            // Passes the default 0 for ID_EXT_DCT_MNF_SUM on every row filled only through
            // FromReader, since nothing in this file assigns that property.
            UtilsLocal.AddNodeForNull(root, "ID_EXT_DCT_MNF_SUM", this.ID_EXT_DCT_MNF_SUM);
            UtilsLocal.AddNodeForNull(root, "MNFSUM", this.MNFSUM);
        }

        #endregion
    }
    public class EXT_DCT_MNF_SUM : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_MNF_SUM_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Returns distinct trimmed manufacturer texts, each cut to 250 characters. The GROUP
            // BY uses the same Left(Trim(...),250) expression as the output, so two source values
            // that differ only in surrounding spaces, or only after character 250, collapse into a
            // single row. Null and blank values are filtered out before grouping.
            return (@"
SELECT Left(Trim([BAD_ALL].[MnfSum]),250) AS MnfSum
FROM BAD_ALL
WHERE (((BAD_ALL.MnfSum) Is Not Null) AND ((Trim([BAD_ALL].[MnfSum]))<>''))
GROUP BY Left(Trim([BAD_ALL].[MnfSum]),250);
");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_MNF_SUM";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Производители с полным адресом";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_MNF_SUM_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 500;
        }

        public String ScriptBeforeImport()
        {
            // The only non-null script in this file. Its rows carry no source key, and this
            // statement removes every existing EXT_DCT_MNF_SUM row.
            return "DELETE EXT_DCT_MNF_SUM";
        }
    }
    /// <summary>
    /// Holds one package record: its key and codes, the dosage and quantity texts, and two id
    /// fields for those dictionaries that FromReader does not fill.
    /// </summary>
    public class EXT_DCT_PACK_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? uniqnx;
        public int? UNIQNX
        {
            get { return uniqnx; }
            set { uniqnx = value; }
        }

        // [nvarchar(15)]
        private String ean;
        public String EAN
        {
            get { return ean; }
            set { ean = value; }
        }

        // [numeric(9,0)]
        private int? expitermnx;
        public int? EXPITERMNX
        {
            get { return expitermnx; }
            set { expitermnx = value; }
        }

        // [bit]
        private bool sign_recipt;
        public bool SIGN_RECIPT
        {
            get { return sign_recipt; }
            set { sign_recipt = value; }
        }

        // [numeric(9,0)]
        private int? id_ext_dct_dosage;
        public int? ID_EXT_DCT_DOSAGE
        {
            get { return id_ext_dct_dosage; }
            set { id_ext_dct_dosage = value; }
        }

        // [numeric(9,0)]
        private int? id_ext_dct_drugfmqn;
        public int? ID_EXT_DCT_DRUGFMQN
        {
            get { return id_ext_dct_drugfmqn; }
            set { id_ext_dct_drugfmqn = value; }
        }

        // [numeric(9,0)]
        private int? drugdnx;
        public int? DRUGDNX
        {
            get { return drugdnx; }
            set { drugdnx = value; }
        }

        // [nvarchar(255)]
        private String dosage_name;
        public String DOSAGE_NAME
        {
            get { return dosage_name; }
            set { dosage_name = value; }
        }

        // [nvarchar(255)]
        private String qty_in_pack_name;
        public String QTY_IN_PACK_NAME
        {
            get { return qty_in_pack_name; }
            set { qty_in_pack_name = value; }
        }

        #region IXmlOperator Members

        /// <summary>
        /// Aliases come from EXT_DCT_PACK.DataSourceQuery. DrugDosNx lands in DRUGDNX, and the MV
        /// and DrugFmQn texts land in DOSAGE_NAME and QTY_IN_PACK_NAME.
        /// </summary>
        public void FromReader(IDataReader reader)
        {
            this.UNIQNX = ConvertUtils.GetInt(reader["UniqNx"]);
            this.EAN = ConvertUtils.GetString(reader["EAN"]);
            this.EXPITERMNX = ConvertUtils.GetInt(reader["ExpiTermNx"]);
            // OTC arrives already converted to a boolean by the IIf in the query. It is True only
            // when the stored value equals 'Д' and False otherwise, including when the value is
            // null. That is why the non-nullable SIGN_RECIPT never needs to hold null.
            this.SIGN_RECIPT = ConvertUtils.GetBool(reader["OTC"]);
            this.DRUGDNX = ConvertUtils.GetInt(reader["DrugDosNx"]);
            this.DOSAGE_NAME = ConvertUtils.GetString(reader["MV"]);
            this.QTY_IN_PACK_NAME = ConvertUtils.GetString(reader["DrugFmQn"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "UNIQNX", this.UNIQNX);
            UtilsLocal.AddNodeForNull(root, "EAN", this.EAN);
            UtilsLocal.AddNodeForNull(root, "EXPITERMNX", this.EXPITERMNX);
            UtilsLocal.AddNodeForNull(root, "SIGN_RECIPT", this.SIGN_RECIPT);
            // ID_EXT_DCT_DOSAGE and ID_EXT_DCT_DRUGFMQN come from fields that FromReader never
            // sets, so they are written as null unless a caller assigns them first.
            UtilsLocal.AddNodeForNull(root, "ID_EXT_DCT_DOSAGE", this.ID_EXT_DCT_DOSAGE);
            UtilsLocal.AddNodeForNull(root, "ID_EXT_DCT_DRUGFMQN", this.ID_EXT_DCT_DRUGFMQN);
            UtilsLocal.AddNodeForNull(root, "DRUGDNX", this.DRUGDNX);
            UtilsLocal.AddNodeForNull(root, "DOSAGE_NAME", this.DOSAGE_NAME);
            UtilsLocal.AddNodeForNull(root, "QTY_IN_PACK_NAME", this.QTY_IN_PACK_NAME);
        }

        #endregion
    }
    public class EXT_DCT_PACK : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_PACK_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // MV and DrugFmQn use the same Trim expressions as EXT_DCT_DOSAGE and
            // EXT_DCT_QTY_IN_PACK, so a package's DOSAGE_NAME and QTY_IN_PACK_NAME equal the NAME
            // those dictionaries produce for the same source value. EAN is cut to 15 characters to
            // fit nvarchar(15), and rows with a null UniqNx are skipped.
            return (@"
SELECT 
    Pack.UniqNx, 
    Left([Pack].[EAN],15) AS EAN, 
    Pack.ExpiTermNx, 
    IIf([Pack.OTC]='Д',True,False) AS OTC, 
    Pack.DrugDosNx, 
    Trim([Pack].[MV]) AS MV, 
    Trim([Pack].[DrugFmQn]) AS DrugFmQn
FROM Pack
WHERE (((Pack.UniqNx) Is Not Null));");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_PACK";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Информация на упаковке";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_PACK_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 500;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    public class EXT_DCT_PHARM_GROUP_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? phgrnx;
        public int? PHGRNX
        {
            get { return phgrnx; }
            set { phgrnx = value; }
        }

        // [nvarchar(200)]
        private String name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            this.PHGRNX = ConvertUtils.GetInt(reader["PhGrNx"]);
            this.NAME = ConvertUtils.GetString(reader["PhGrR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "PHGRNX", this.PHGRNX);
            UtilsLocal.AddNodeForNull(root, "NAME", this.NAME);
        }

        #endregion
    }
    public class EXT_DCT_PHARM_GROUP : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_PHARM_GROUP_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // No WHERE clause, so every PhGrNm row is read, including any with a null PhGrNx.
            // Names are cut to 200 characters to match nvarchar(200).
            return (@"
SELECT PhGrNm.PhGrNx, Left([PhGrNm].[PhGrR],200) AS PhGrR
FROM PhGrNm;
");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_PHARM_GROUP";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Фармакологические группы";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_PHARM_GROUP_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 1000;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    /// <summary>
    /// As with the dosage row, the key is never read from the source. Being a plain int it stays 0,
    /// but ToXml does not write it.
    /// </summary>
    public class EXT_DCT_QTY_IN_PACK_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int id_ext_dct_qty_in_pack;
        public int ID_EXT_DCT_QTY_IN_PACK
        {
            get { return id_ext_dct_qty_in_pack; }
            set { id_ext_dct_qty_in_pack = value; }
        }

        // [nvarchar(255)]
        private String name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            // NAME receives the trimmed DrugFmQn alias, the same text EXT_DCT_PACK puts in
            // QTY_IN_PACK_NAME.
            this.NAME = ConvertUtils.GetString(reader["DrugFmQn"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "NAME", this.NAME);
        }

        #endregion
    }
    public class EXT_DCT_QTY_IN_PACK : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_QTY_IN_PACK_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Groups on the trimmed expression, so ' 10 ' and '10' merge into one row with the
            // text '10'. Null values and values that are blank after trimming are excluded.
            return (@"
SELECT Trim(([Pack].[DrugFmQn])) AS DrugFmQn
FROM Pack
WHERE (((Trim(([Pack].[DrugFmQn])))<>'') AND ((Pack.DrugFmQn) Is Not Null))
GROUP BY Trim(([Pack].[DrugFmQn]));");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_QTY_IN_PACK";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Справочник штук в упаковке";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_QTY_IN_PACK_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 1000;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    /// <summary>
    /// Holds one registration. MNFNX and TRADENMNX use the same key names as EXT_DCT_MNF_ROW and
    /// EXT_DCT_TRADE_NAME_ROW, alongside country and INNNX keys, a date, a number and a short code.
    /// </summary>
    public class EXT_DCT_REG_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? regnx;
        public int? REGNX
        {
            get { return regnx; }
            set { regnx = value; }
        }

        // [numeric(9,0)]
        private int? mnfnx;
        public int? MNFNX
        {
            get { return mnfnx; }
            set { mnfnx = value; }
        }

        // [numeric(9,0)]
        private int? countrynx;
        public int? COUNTRYNX
        {
            get { return countrynx; }
            set { countrynx = value; }
        }

        // [numeric(9,0)]
        private int? tradenmnx;
        public int? TRADENMNX
        {
            get { return tradenmnx; }
            set { tradenmnx = value; }
        }

        // [numeric(9,0)]
        private int? innnx;
        public int? INNNX
        {
            get { return innnx; }
            set { innnx = value; }
        }

        // [datetime]
        private DateTime? reg_date;
        public DateTime? REG_DATE
        {
            get { return reg_date; }
            set { reg_date = value; }
        }

        // [nvarchar(25)]
        private String reg_number;
        public String REG_NUMBER
        {
            get { return reg_number; }
            set { reg_number = value; }
        }

        // [nvarchar(4)]
        private String cond;
        public String COND
        {
            get { return cond; }
            set { cond = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            this.REGNX = ConvertUtils.GetInt(reader["RegNx"]);
            this.MNFNX = ConvertUtils.GetInt(reader["MnfNx"]);
            this.COUNTRYNX = ConvertUtils.GetInt(reader["CountryNx"]);
            this.TRADENMNX = ConvertUtils.GetInt(reader["TradeNmNx"]);
            this.INNNX = ConvertUtils.GetInt(reader["InnNx"]);
            // ConvertUtils.GetDate fills a DateTime?, so REG_DATE can be null where the other
            // rows' values are texts or keys.
            this.REG_DATE = ConvertUtils.GetDate(reader["RegDate"]);
            this.REG_NUMBER = ConvertUtils.GetString(reader["RegNr"]);
            this.COND = ConvertUtils.GetString(reader["Cond"]);
        }

        public void ToXml(XmlNode node)
        {
            UtilsLocal.AddNodeForNull(node, "REGNX", this.REGNX);
            UtilsLocal.AddNodeForNull(node, "MNFNX", this.MNFNX);
            UtilsLocal.AddNodeForNull(node, "COUNTRYNX", this.COUNTRYNX);
            UtilsLocal.AddNodeForNull(node, "TRADENMNX", this.TRADENMNX);
            UtilsLocal.AddNodeForNull(node, "INNNX", this.INNNX);
            UtilsLocal.AddNodeForNull(node, "REG_DATE", this.REG_DATE);
            UtilsLocal.AddNodeForNull(node, "REG_NUMBER", this.REG_NUMBER);
            UtilsLocal.AddNodeForNull(node, "COND", this.COND);
        }

        #endregion
    }
    public class EXT_DCT_REG : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_REG_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Keeps a row only when RegNx is present and the first four characters of Cond equal
            // one of six single-letter codes. For example, a Cond of 'Л' passes, while 'Лx', an
            // empty Cond or a null Cond does not. RegNr and Cond are cut to 25 and 4 characters to
            // fit the row's nvarchar sizes.
            return (@"
SELECT Reg.RegNx, Reg.MnfNx, Reg.CountryNx, Reg.TradeNmNx, Reg.InnNx, Reg.RegDate, 
    Left([Reg].[RegNr], 25) AS RegNr, 
    Left([Reg].[Cond], 4) AS Cond
FROM Reg
WHERE (((Reg.RegNx) Is Not Null) AND ((Left([Reg].[Cond],4)) In ('Л','Д','А','З','И','П')));");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_REG";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Зарегистрированные ЛС";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_REG_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 500;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    public class EXT_DCT_STORE_COND_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? storecondnx;
        public int? STORECONDNX
        {
            get { return storecondnx; }
            set { storecondnx = value; }
        }

        // [nvarchar(255)]
        private String store_cond;
        public String STORE_COND
        {
            get { return store_cond; }
            set { store_cond = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            this.STORECONDNX = ConvertUtils.GetInt(reader["StoreCondNx"]);
            this.STORE_COND = ConvertUtils.GetString(reader["StoreCondR"]);
        }

        public void ToXml(XmlNode root)
        {
            UtilsLocal.AddNodeForNull(root, "STORECONDNX", this.STORECONDNX);
            UtilsLocal.AddNodeForNull(root, "STORE_COND", this.STORE_COND);
        }

        #endregion
    }
    public class EXT_DCT_STORE_COND : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_STORE_COND_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Reads every StoreCond row without filtering, with the condition text cut to 255
            // characters for nvarchar(255).
            return (@"
SELECT StoreCond.StoreCondNx, Left([StoreCond].[StoreCondR],255) AS StoreCondR
FROM StoreCond;
");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_STORE_COND";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Условия хранения";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_STORE_COND_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 1000;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
    /// <summary>
    /// Holds one trade name in two spellings, keyed by TRADENMNX, the same key name carried by
    /// EXT_DCT_REG_ROW.
    /// </summary>
    public class EXT_DCT_TRADE_NAME_ROW : TableRowForImport
    {
        // Key [numeric(9,0)]
        private int? tradenmnx;
        public int? TRADENMNX
        {
            get { return tradenmnx; }
            set { tradenmnx = value; }
        }

        // [nvarchar(500)]
        private String _TRADE_NAME_RUS;
        public String TRADE_NAME_RUS
        {
            get { return _TRADE_NAME_RUS; }
            set { _TRADE_NAME_RUS = value; }
        }

        // [nvarchar(500)]
        private String trade_name_lat;
        public String TRADE_NAME_LAT
        {
            get { return trade_name_lat; }
            set { trade_name_lat = value; }
        }

        #region IXmlOperator Members

        public void FromReader(IDataReader reader)
        {
            this.TRADENMNX = ConvertUtils.GetInt(reader["TradeNmNx"]);
            this.TRADE_NAME_RUS = ConvertUtils.GetString(reader["TradeNmRS"]);
            this.TRADE_NAME_LAT = ConvertUtils.GetString(reader["TradeNmE"]);
        }

        public void ToXml(XmlNode node)
        {
            UtilsLocal.AddNodeForNull(node, "TRADENMNX", this.TRADENMNX);
            // These two name fields go through Utils.AddNodeEx, while the key and every other row
            // in this file use UtilsLocal.AddNodeForNull. Any change to how null or empty values
            // are written has to be checked against both helpers.
            Utils.AddNodeEx(node, "TRADE_NAME_RUS", this.TRADE_NAME_RUS);
            Utils.AddNodeEx(node, "TRADE_NAME_LAT", this.TRADE_NAME_LAT);
        }

        #endregion
    }
    public class EXT_DCT_TRADE_NAME : TableForImport
    {
        public TableRowForImport CreateRow()
        {
            return new EXT_DCT_TRADE_NAME_ROW();
        }

        // Query gets data from source database
        public String DataSourceQuery()
        {
            // Both names are cut to 255 characters although the row fields are sized
            // nvarchar(500). Rows with a null TradeNmNx are skipped.
            return (@"
SELECT TradeNm.TradeNmNx, 
    Left([TradeNm].[TradeNmRS], 255) AS TradeNmRS, 
    Left([TradeNm].[TradeNmE], 255) AS TradeNmE
FROM TradeNm
WHERE (((TradeNm.TradeNmNx) Is Not Null));");
        }

        // Имя таблицы
        public String TableName()
        {
            return "EXT_DCT_TRADE_NAME";
        }

        // Описание таблицы
        public String TableDescription()
        {
            return "Торговые наименования";
        }

        // Процедура сериализации
        public String ImportProcName()
        {
            return "USP_EXT_DCT_TRADE_NAME_IMPORT_SAVE";
        }

        // Количество записей в одном пакете.
        public Int32 PacketSize()
        {
            return 500;
        }

        public String ScriptBeforeImport()
        {
            return null;
        }
    }
}
