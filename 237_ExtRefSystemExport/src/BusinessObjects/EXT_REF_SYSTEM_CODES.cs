/*
 * A business object for one code row of an external reference system: it holds an id, a dictionary
 * type, a name and a code as data properties, and writes them as child nodes of an XML node. The
 * name is split into keywords and then letter pairs, each computed on first read and cached, for
 * similarity matching. Validation and IDataErrorInfo lookups go to an ItemValidator created in the
 * constructor. Changes to NAME and CODE raise PropertyChanged.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.GoodsConcurrence;
namespace ExtRefSystemExport.BusinessObjects
{
    #region EXT_REF_SYSTEM_CODES
	public class EXT_REF_SYSTEM_CODES : ralraRex.MetaData.Core.MetaGe.ITableEditorItem, IValidatableItem, System.ComponentModel.IDataErrorInfo, INotifyPropertyChanged
    {             
        #region Properties
        private System.Guid id_ext_ref_system;

        [DataProperty]
        public System.Guid ID_EXT_REF_SYSTEM
        {
        	get{ return id_ext_ref_system; }
        	set{ id_ext_ref_system = value;}
        }

        private string dict_type;
        private DictType dictType;

        public DictType DictType
        {
            get { return dictType; }
            // Setting the enum also rewrites the string field, so DictType and DICT_TYPE agree
            // after this setter.
            set { dictType = value; dict_type = value.ToString(); }
        }
        [DataProperty]
        public string DICT_TYPE
        {
        	get{ return dict_type; }
        	set{ 
                dict_type = value;
                // A null, empty or undefined name is still stored as text but leaves dictType at
                // its previous value, so the two can differ; Enum.IsDefined with a string matches
                // names case-sensitively.
                if (!string.IsNullOrEmpty(dict_type) && Enum.IsDefined(typeof(DictType), dict_type))
                {
                    dictType = (DictType)Enum.Parse(typeof(DictType), dict_type, true);
                }
            }
        }


        private string name;

        [DataProperty]
        public string NAME
        {
        	get{ return name; }
        	set{ 
                name = value;
                DoNotify("NAME");
             }
        }


        private string[] _keywords;

        public string[] Keywords
        {
            get
            {
                // Built from name on the first read only and returned as the cached array itself.
                if (_keywords == null)
                    _keywords = Concurence.SplitIntoKeywords(name);
                return _keywords;
            }
        }

        private string[] _digramms;

        public string[] Digramms
        {
            get
            {
                if (_digramms == null)
                    _digramms = SimilarityAlgorithm.WordLetterPairs(Keywords);

                // Unlike Keywords, each read hands out a fresh copy, so callers cannot alter the
                // cached pairs.
                string[] returnValue = new string[_digramms.Length];
                _digramms.CopyTo(returnValue, 0);
                return returnValue;
            }
        }

        private string code;

        [DataProperty]
        public string CODE
        {
        	get{ return code; }
        	set{ 
                code = value;
                DoNotify("CODE");
             }
        }

        #endregion

        #region Methods
        public  void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_EXT_REF_SYSTEM", this.id_ext_ref_system);
            // Writes the enum's name, not the raw dict_type text, so an unparsed string appears as
            // the enum's current or default value.
            Utils.AddNode(root, "DICT_TYPE", this.DictType.ToString());
            Utils.AddNode(root, "NAME", this.name);
            Utils.AddNode(root, "CODE", this.code);
        }
        #endregion

        #region Editor

        private ValidationHandler validationHandler;

        private ItemValidator itemValidator;

        public ValidationHandler ValidationHandler
        {
            get { return validationHandler; }
            set { validationHandler = value; }
        }

        public string ItemText
        {
            get { return NAME; }
        }

        public EXT_REF_SYSTEM_CODES()
        {
            //
            // validator has to "know"
            // which object to validate BEFORE 
            // any request to it made
            //
            this.itemValidator = new ItemValidator(this);

        }

        public ItemValidator Validator
        {
            get
            {
                return this.itemValidator as ItemValidator;
            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns the validator's message for the given column, as IDataErrorInfo binding expects.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return this.itemValidator[columnName];
            }
        }

        public string Error
        {
            get
            {
                return this.itemValidator.Error;
            }
        }
        #endregion
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only when someone has subscribed; only the NAME and CODE setters call it, so
        /// ID_EXT_REF_SYSTEM and the dictionary type change without notification.
        /// </summary>
        private void DoNotify(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
    #endregion
}
