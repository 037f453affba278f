/*
 * Carries one user profile record: ids of the profile, user data and plugin, a class name, an
 * OPTIONS string and a one-letter option type. The DataRow constructor fills it from columns of
 * the same names. ToXml writes it back as child elements, with OPTION_TYPE reduced to a letter and
 * OPTIONS wrapped in CDATA.
 */
#region

using System;
using System.Data;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.BusinessObjects
{
    /// <summary>
    ///  профиль пользователя
    /// </summary>
    [Serializable]
    public class USER_PROFILE : DomainObject
    {
        #region Fields

        /// <summary>
        /// With the parameterless constructor the ids stay at long.MinValue, the strings stay empty
        /// and the type stays Settings.
        /// </summary>
        private long id_user_profile = long.MinValue;
        private long id_user_data = long.MinValue;
        private long id_plugin = long.MinValue;
        private string options = string.Empty;
        private string class_name = string.Empty;
        private OptionsType option_type = OptionsType.Settings;

        #endregion

        #region Enums

        /// <summary>
        /// Members hold character codes, so Settings is 115 ('s'), Filter is 102 ('f') and Invalid
        /// is 0.
        /// </summary>
        public enum OptionsType
        {
            Invalid, //0
            Settings = 's',
            Filter = 'f'
        }

        #endregion

        #region Constructor

        public USER_PROFILE()
        {
        }

        public USER_PROFILE(DataRow row)
        {
            ID_USER_DATA = DalcUtils.GetLong( row, "ID_USER_DATA" );
            OPTIONS = DalcUtils.GetString( row, "OPTIONS" );
            ID_USER_PROFILE = DalcUtils.GetLong( row, "ID_USER_PROFILE" );
            ID_PLUGIN = DalcUtils.GetLong( row, "ID_PLUGIN" );
            CLASS_NAME = DalcUtils.GetString( row, "CLASS_NAME" );
            // Only the first character of OPTION_TYPE is read, so "S" and "settings" both give
            // Settings. An empty string throws IndexOutOfRangeException.
            OPTION_TYPE = GetOptionsType((DalcUtils.GetString( row, "OPTION_TYPE" ))[0]);
        }
        #endregion

        #region Methods

        public void ToXml( System.Xml.XmlDocument doc, System.Xml.XmlNode root )
        {
            DalcUtils.AddNode( doc, root, "ID_USER_PROFILE", ID_USER_PROFILE );
            DalcUtils.AddNode( doc, root, "ID_USER_DATA", ID_USER_DATA );
            DalcUtils.AddNode( doc, root, "ID_PLUGIN", ID_PLUGIN );
            DalcUtils.AddNode( doc, root, "CLASS_NAME", CLASS_NAME );
            // Takes the first letter of the lowercased enum name: Settings gives s, Filter gives f
            // and Invalid gives i. GetOptionsType maps i back to Invalid.
            DalcUtils.AddNode( doc, root, "OPTION_TYPE", this.OPTION_TYPE.ToString().ToLower().Substring(0,1) );                
            System.Xml.XmlNode nOptions = doc.CreateElement( "OPTIONS" );
            root.AppendChild( nOptions );
            // CDATA keeps any markup inside OPTIONS as literal text instead of being parsed as
            // child elements.
            System.Xml.XmlCDataSection cData = doc.CreateCDataSection( this.OPTIONS );
            nOptions.AppendChild( cData );
        }

        /// <summary>
        /// Case-insensitive on S and F; every other character yields Invalid.
        /// </summary>
        private OptionsType GetOptionsType(char c)
        {
            if (c == 'S' || c == 's')
                return OptionsType.Settings;
            else
                if (c == 'F' || c == 'f')
                    return OptionsType.Filter;
                else
                    return OptionsType.Invalid;
        }
        #endregion

        #region Properties

        [MapData( DbType.Int64 )]
        public long ID_USER_PROFILE
        {
            get { return id_user_profile; }
            set { id_user_profile = value; }
        }

        [MapData( DbType.Int64 )]
        public long ID_USER_DATA
        {
            get { return id_user_data; }
            set { id_user_data = value; }
        }

        [MapData( DbType.Int64 )]
        public long ID_PLUGIN
        {
            get { return id_plugin; }
            set { id_plugin = value; }
        }

        [MapData( DbType.String )]
        public string OPTIONS
        {
            get { return options; }
            set { options = value; }
        }

        [MapData( DbType.String )]
        public string CLASS_NAME
        {
            get { return class_name; }
            set { class_name = value; }
        }

        [MapData( DbType.StringFixedLength, 1 )]
        public OptionsType OPTION_TYPE
        {
            get { return option_type; }
            set { option_type = value; }
        }

        #endregion Properties
    }
}
