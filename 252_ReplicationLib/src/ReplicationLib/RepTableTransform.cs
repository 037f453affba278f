/*
 * Holds the version and procedure name of a table's transformation rules, tied to a required
 * owning RepTable. Serialize writes both values as child nodes of an XML node, and Deserialize
 * reads them back under the same element names, so a node written by one can be read by the other.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    public class RepTableTransform
    {
        public RepTableTransform(RepTable parent)
        {
            // A null parent stops construction with an exception, so every instance has an owner.
            if (parent == null)
            {
                throw new System.Exception("Для RepTableTransform не задан родитель RepTable");
            }
            this.parent = parent;
        }

        private RepTable parent = null;

        private string replVersion = null;
        /// <summary>
        /// Версия правил трансформации
        /// </summary>
        public string ReplVersion
        {
            get { return replVersion; }
            set { replVersion = value; }
        }

        private string transformProcName = null;
        public string TransformProcName
        {
            get { return transformProcName; }
            set { transformProcName = value; }
        }

        public enum ETransrormType
        {
            /// <summary>
            /// Правила трансформации - импорт
            /// </summary>
            Import

            /// <summary>
            /// Правила трансформации - экспорт
            /// </summary>
            , Export
        }

        public virtual void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "ReplVersion", ReplVersion);
            Utils.AddNode(root, "TransformProcName", TransformProcName);
        }

        /// <summary>
        /// Both properties are overwritten from the node, whatever values they held before.
        /// </summary>
        public virtual void Deserialize(XmlNode root)
        {
            ReplVersion = Utils.GetString(root, "ReplVersion");
            TransformProcName = Utils.GetString(root, "TransformProcName");
        }

    }
}
