/*
 * Serializable link row that joins a form to a role: its own id plus the ID_FORM and ID_ROLE it
 * connects. Its properties carry no display names.
 */
using System;
using ralraRex.Interfaces;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.Security.BusinessObjects
{

    /// <summary>
    /// бизнес объект формы для ролей
    /// </summary>
    [Serializable]
    public class FormToRole : BusinessObject
    {
        protected long idForm2Role;    //# формы в роли
        protected long idForm;  //# формы 
        protected long idRole;	//# роли

        public FormToRole()
        {
        }

        #region XML conversion
        /// <summary>
        /// Leaves the document untouched, because the body is empty.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
        }
        #endregion

        public long ID_FORM_2_ROLE { get { return idForm2Role; } set { idForm2Role = value; } }
        public long ID_FORM { get { return idForm; } set { idForm = value; } }
        public long ID_ROLE { get { return idRole; } set { idRole = value; } }
    }
}
