/*
 * Serializable record for a FORM row that holds a form's numeric id and three strings behind
 * column-named properties, each carrying a display name.
 */
using System;
using ralraRex.Interfaces;
using System.Xml;

namespace ralraRex.Security.BusinessObjects
{

    /// <summary>
    /// ¬ таблице FORM фактически хран€тс€ данные об управл€емых формах.
    /// </summary>
    [Serializable]
    public class Form : BusinessObject
    {
        protected long idForm;  //# формы 
        protected string name;  //им€ класса
        protected string assembly; //им€ сборки
        protected string type;	//тип формы

        public Form()
        {
        }

        #region XML conversion
        /// <summary>
        /// The body is empty, so calling ToXml adds nothing to the document or the root node.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
        }
        #endregion

        /// <summary>
        /// Properties read and write the protected fields directly, with no validation.
        /// </summary>
        [DisplayNameEx("#")]
        public long ID_FORM { get { return idForm; } set { idForm = value; } }

        [DisplayNameEx("Имя")]
        public string NAME { get { return name; } set { name = value; } }

        [DisplayNameEx("Имя сборка")]
        public string ASSEMBLY { get { return assembly; } set { assembly = value; } }

        [DisplayNameEx("Тип формы")]
        public string TYPE { get { return type; } set { type = value; } }
    }
}
