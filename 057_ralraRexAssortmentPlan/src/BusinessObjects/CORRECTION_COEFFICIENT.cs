/*
 * Holds one correction coefficient that links a classifier type to a classifier and writes it out
 * as XML. Setting Classifier or ClassifierType copies their values into local fields, and the
 * scalar setters write single values back into those two objects, so the local fields and the
 * linked objects stay in step whichever side is set. ToXml reads only the local fields and writes
 * only the values that count as set.
 */
namespace ralraRex.AssortmentPlan.BusinessObjects
{
    using ralraRex.MetaData.Core;
    using System.Xml;

    public class CORRECTION_COEFFICIENT
    {
        /// <summary>
        /// Mnemocode of the classifier type; ToXml checks this for null or empty to decide whether
        /// the type part is written.
        /// </summary>
        private string classifier_type;
        /// <summary>
        /// Created here so the scalar setters that write through to it do not need a ClassifierType
        /// to be assigned first.
        /// </summary>
        private ClassifierType _classifierType = new ClassifierType();
        /// <summary>
        /// Created here so ID_CLASSIFIER, CLASSIFIER_NAME, COEFFICIENT and CLASSIFIER_PRIORITY can
        /// be set before any Classifier is assigned.
        /// </summary>
        private Classifier _classifier = new Classifier();
        private long _idClassifier;
        private string _classifierName;
        private decimal _coefficient;
        private int _classifierTypePriority;
        private int _classifierPriority;

        public Classifier Classifier
        {
            get
            {
                return this._classifier;
            }
            // Assigning null keeps the old cached ID, name, coefficient and priority. Any later
            // scalar setter that writes to the classifier then needs a non-null classifier again.
            set
            {
                this._classifier = value;
                if (this._classifier != null)
                {
                    this._idClassifier = this._classifier.ID_CLASSIFIER;
                    this._classifierName = this._classifier.NAME;
                    this._coefficient = this._classifier.COEFFICIENT;
                    this._classifierPriority = this._classifier.PRIORITY;
                }
            }
        }

        public ClassifierType ClassifierType
        {
            get
            {
                return this._classifierType;
            }
            // As with Classifier, assigning null leaves the cached mnemocode and priority
            // unchanged.
            set
            {
                this._classifierType = value;
                if (this._classifierType != null)
                {
                    this.classifier_type = this._classifierType.Mnemocode;
                    this._classifierTypePriority = this._classifierType.Priority;
                }
            }
        }

        public string CLASSIFIER_NAME
        {
            get
            {
                return this._classifierName;
            }
            // Writes through to the linked classifier, so it needs Classifier to be non-null.
            set
            {
                this._classifierName = value;
                this._classifier.NAME = this._classifierName;
            }
        }

        public string CLASSIFIER_TYPE
        {
            get
            {
                return this.classifier_type;
            }
            // Writes through to the linked type's Mnemocode, so it needs ClassifierType to be
            // non-null.
            set
            {
                this.classifier_type = value;
                this._classifierType.Mnemocode = this.classifier_type;
            }
        }

        public long ID_CLASSIFIER
        {
            get
            {
                return this._idClassifier;
            }
            set
            {
                this._idClassifier = value;
                this._classifier.ID_CLASSIFIER = this._idClassifier;
            }
        }

        public decimal COEFFICIENT
        {
            get
            {
                return this._coefficient;
            }
            set
            {
                this._coefficient = value;
                this._classifier.COEFFICIENT = this._coefficient;
            }
        }

        public int CLASSIFIER_TYPE_PRIORITY
        {
            get
            {
                return this._classifierTypePriority;
            }
            set
            {
                this._classifierTypePriority = value;
                this._classifierType.Priority = this._classifierTypePriority;
            }
        }

        public int CLASSIFIER_PRIORITY
        {
            get
            {
                return this._classifierPriority;
            }
            set
            {
                this._classifierPriority = value;
                this._classifier.PRIORITY = this._classifierPriority;
            }
        }

        /// <summary>
        /// Adds child nodes in two independent groups: the type group needs a non-empty mnemocode
        /// and the classifier group needs a non-zero ID. A priority of zero is read as unset and is
        /// not written. Example: with ID 5, coefficient 0 and priority 0, ID_CLASSIFIER and
        /// COEFFICIENT=0 are written and CLASSIFIER_PRIORITY is not.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            if (!string.IsNullOrEmpty(this.classifier_type))
            {
                Utils.AddNode(node, "CLASSIFIER_TYPE", this.classifier_type);
                if (this._classifierTypePriority != 0)
                {
                    Utils.AddNode(node, "CLASSIFIER_TYPE_PRIORITY", (long) this._classifierTypePriority);
                }
            }
            if (this._idClassifier != 0L)
            {
                Utils.AddNode(node, "ID_CLASSIFIER", this._idClassifier);
                // Zero counts as a real coefficient here, so only negative values are left out.
                if (this._coefficient >= 0M)
                {
                    Utils.AddNode(node, "COEFFICIENT", this._coefficient);
                }
                if (this._classifierPriority != 0)
                {
                    Utils.AddNode(node, "CLASSIFIER_PRIORITY", (long) this._classifierPriority);
                }
            }
        }
    }
}
