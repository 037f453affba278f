/*
 * Describes one column of a replication table: its name, SQL type text, length, scale, export,
 * import and null flags, and an optional expression. Before every lookup the type text passes
 * through Utils.Normalize and is upper-cased, so lower-case type names match the upper-case cases.
 * SqlType renders the column type for scripts, SqlIsNullValue gives a literal to stand in for
 * NULL, and SqlType2 maps the text to ESqlType. Serialize and Deserialize use the same child
 * element names.
 */
using System;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ReplicationLib
{
    public class RepTableField
    {
        string name;
        bool export;
        bool import;
        bool allowNull;
        string type;
        int length;
        int scale;
        bool custom;
        string expressionText;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool Custom
        {
            get { return custom; }
            set { custom = value; }
        }

        public string ExpressionText
        {
            get { return expressionText; }
            set { expressionText = value; }
        }


        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Maps the type text to ESqlType. DECIMAL, SQL_VARIANT, VARCHAR and any other unlisted
        /// text give ESqlType.NONE.
        /// </summary>
        public ESqlType SqlType2()
        {
            String sf_type = Utils.Normalize(this.type).ToUpper();
            switch (sf_type)
            {
                case "BINARY": return ESqlType.BINARY;
                case "BIT": return ESqlType.BIT;
                case "TEXT": return ESqlType.TEXT;
                case "NTEXT": return ESqlType.NTEXT;
                case "IMAGE": return ESqlType.IMAGE;
                case "INT": return ESqlType.INT;
                case "BIGINT": return ESqlType.BIGINT;
                case "TINYINT": return ESqlType.TINYINT;
                case "SMALLINT": return ESqlType.SMALLINT;
                case "NUMERIC": return ESqlType.NUMERIC;
                case "MONEY": return ESqlType.MONEY;
                case "TIMESTAMP": return ESqlType.TIMESTAMP;
                case "DATETIME": return ESqlType.DATETIME;
                case "SMALLDATETIME": return ESqlType.SMALLDATETIME;
                case "UNIQUEIDENTIFIER": return ESqlType.UNIQUEIDENTIFIER;
                default: return ESqlType.NONE;
            }
        }

        /// <summary>
        /// Возвращает SQL-выражения обозначающее значение, которое не равно NULL
        /// </summary>
        public string SqlIsNullValue()
        {
            // Returns a non-null SQL literal suited to the type: zero for numeric, bit, binary and
            // timestamp types, '1900-01-01' for the date types, Guid.Empty in quotes for
            // UNIQUEIDENTIFIER, and a quoted empty string for text and every unlisted type.
            String sf_type = Utils.Normalize(this.type).ToUpper();
            switch (sf_type)
            {
                case "BINARY": return "0";
                case "BIT": return "0";
                case "TEXT": return "''";
                case "NTEXT": return "''";
                case "IMAGE": return "0";
                case "INT": return "0";
                case "BIGINT": return "0";
                case "TINYINT": return "0";
                case "SMALLINT": return "0";
                case "NUMERIC": return "0";
                case "DECIMAL": return "0";
                case "MONEY": return "0";
                case "TIMESTAMP": return "0";
                case "DATETIME": return "'1900-01-01'";
                case "SMALLDATETIME": return "'1900-01-01'";
                case "UNIQUEIDENTIFIER": return string.Format("'{0}'", Guid.Empty.ToString());
                default: return "''";
            }
        }

        /// <summary>
        /// Builds the column type for SQL scripts. Types in the first group come back as their bare
        /// name. NUMERIC and DECIMAL use length as precision, so length 18 and scale 2 give
        /// NUMERIC(18, 2). Any other type, NVARCHAR included, becomes VARCHAR(length), and length
        /// -1 gives VARCHAR(max).
        /// </summary>
        public string SqlType()
        {
            String sft_type = Utils.Normalize(this.type).ToUpper();

            switch (sft_type)
            {
                case "TEXT":
                case "NTEXT":
                case "IMAGE":
                case "BIT":
                case "INT":
                case "BIGINT":
                case "TINYINT":
                case "SMALLINT":
                case "MONEY":
                case "TIMESTAMP":
                case "DATETIME":
                case "SMALLDATETIME":
                case "UNIQUEIDENTIFIER":
                case "BINARY":
                case "SQL_VARIANT":
                    return string.Format("{0}", sft_type);

                case "NUMERIC":
                case "DECIMAL":
                    return string.Format("{0}({1}, {2})", sft_type, this.length, this.scale);

                default:
                    if (this.length == -1)
                    {
                        return "VARCHAR(max)";
                    }

                    return string.Format("VARCHAR({0})", this.length);
            }
        }

        /// <summary>
        /// Returns the same text as SqlType.
        /// </summary>
        public String Description
        {
            get
            {
                String fld = "";
                fld = SqlType();
                return fld;
            }
        }

        public bool Export
        {
            get { return export; }
            set { export = value; }
        }

        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }

        /// <summary>
        /// Length and Scale are written as long, and Deserialize reads them back with GetInt.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "Name", Name);
            Utils.AddNode(root, "Type", Type);
            Utils.AddNode(root, "Length", (long)Length);
            Utils.AddNode(root, "Scale", (long)Scale);
            Utils.AddNode(root, "Export", Export);
            Utils.AddNode(root, "Import", Import);
            Utils.AddNode(root, "AllowNull", AllowNull);
            Utils.AddNode(root, "Custom", Custom);
            Utils.AddNode(root, "ExpressionText", ExpressionText);
        }

        public void Deserialize(XmlNode root)
        {
            Name = Utils.GetString(root, "Name");
            Type = Utils.GetString(root, "Type");
            Length = Utils.GetInt(root, "Length");
            Scale = Utils.GetInt(root, "Scale");
            Export = Utils.GetBool(root, "Export");
            Import = Utils.GetBool(root, "Import");
            AllowNull = Utils.GetBool(root, "AllowNull");
            Custom = Utils.GetBool(root, "Custom");
            ExpressionText = Utils.GetString(root, "ExpressionText");
        }

        /// <summary>
        /// Treats any two of TINYINT, SMALLINT, INT and BIGINT as compatible in either direction.
        /// Other types must match exactly after normalization and upper-casing. Example: INT and
        /// bigint give true, while VARCHAR and NVARCHAR give false.
        /// </summary>
        public static bool TypeIsCompatibility(string type1, string type2)
        {
            type1 = Utils.Normalize(type1).ToUpper();
            type2 = Utils.Normalize(type2).ToUpper();
            if (type1 == "TINYINT" || type1 == "SMALLINT" || type1 == "INT" || type1 == "BIGINT")
                if (type2 == "TINYINT" || type2 == "SMALLINT" || type2 == "INT" || type2 == "BIGINT")
                    return true;
            if (type1 == type2)
                return true;

            return false;
        }
    }
}
