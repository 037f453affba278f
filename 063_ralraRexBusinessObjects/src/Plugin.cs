/*
 * Carries one plugin row as a serializable object: the DataRow constructor copies nine columns
 * into private fields through DalcUtils readers, and each public property reads or writes its
 * field with no checks. The parameterless constructor leaves the strings null and the three Int64
 * ids at zero, so a caller building an object by hand fills the properties itself. No property
 * depends on another, so they can be set in any order.
 */
using System;
using System.Data;
using ralraRex.Common;

namespace ralraRex.BusinessObjects
{
    [Serializable]
    public class PLUGIN
    {
        private Int64 id_plugin;
        private string name;
        private string description;
        private string mnemocode;
        private string plugin_guid;
        private string class_name;
        private string assembly_name;
        private Int64 id_parameters_sheme;
        private Int64 id_folder;

        public PLUGIN() { }

        /// <summary>
        /// Column names must exist in the row's table. The three id columns go through GetLong and
        /// the six text columns through GetString, and DalcUtils decides what a DBNull cell
        /// becomes.
        /// </summary>
        public PLUGIN( DataRow row ) 
        {
            ID_PLUGIN = DalcUtils.GetLong( row, "ID_PLUGIN" );
            NAME = DalcUtils.GetString( row, "NAME" );
            DESCRIPTION = DalcUtils.GetString( row, "DESCRIPTION" );
            MNEMOCODE = DalcUtils.GetString( row, "MNEMOCODE" );
            PLUGIN_GUID = DalcUtils.GetString( row, "PLUGIN_GUID" );
            CLASS_NAME = DalcUtils.GetString( row, "CLASS_NAME" );
            ASSEMBLY_NAME = DalcUtils.GetString( row, "ASSEMBLY_NAME" );
            ID_PARAMETERS_SHEME = DalcUtils.GetLong( row, "ID_PARAMETERS_SHEME" );
            ID_FOLDER = DalcUtils.GetLong( row, "ID_FOLDER" );
        }

        public Int64 ID_PLUGIN
        {
            get { return id_plugin; }
            set { id_plugin = value; }
        }

        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        public string PLUGIN_GUID
        {
            get { return plugin_guid; }
            set { plugin_guid = value; }
        }

        public string CLASS_NAME
        {
            get { return class_name; }
            set { class_name = value; }
        }

        public string ASSEMBLY_NAME
        {
            get { return assembly_name; }
            set { assembly_name = value; }
        }

        public Int64 ID_PARAMETERS_SHEME
        {
            get { return id_parameters_sheme; }
            set { id_parameters_sheme = value; }
        }

        public Int64 ID_FOLDER
        {
            get { return id_folder; }
            set { id_folder = value; }
        }
    }
}
