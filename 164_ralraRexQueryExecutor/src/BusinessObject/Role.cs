/*
 * Holds one role's identifier, document identifier, name and a permission bit mask, and writes the
 * identifiers and mask under an XML node. Permissions and ACTIONS read and write the same field,
 * so a change made through either one is seen by the other and by ToXml.
 */
namespace ralraRex.QueryExecutor.BusinessObject
{
    using MetaData.Core;
    using System;
    using System.Xml;

    public class Role : IRole
    {
        private Guid _documentId;
        private string _name;
        private int _permissions;
        private Guid _roleId;

        public int Permissions
        {
            get
            {
                return _permissions;
            }
            set
            {
                _permissions = value;
            }
        }

        public Guid ID_ROLE
        {
            get
            {
                return _roleId;
            }

            set
            {
                _roleId = value;
            }
        }

        public Guid ID_DOCUMENT
        {
            get
            {
                return _documentId;
            }

            set
            {
                _documentId = value;
            }
        }

        /// <summary>
        /// Second name for the mask behind Permissions; both setters overwrite the same value.
        /// </summary>
        public int ACTIONS
        {
            get
            {
                return _permissions;
            }

            set
            {
                _permissions = value;
            }
        }

        public string NAME
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public override string ToString()
        {
            // Returns null when NAME has not been set.
            return NAME;
        }

        /// <summary>
        /// NAME is not written, and the mask is widened to long before being passed on.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_ROLE", ID_ROLE);
            Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT);
            Utils.AddNode(root, "ACTIONS", (long) ACTIONS);
        }
    }
}
