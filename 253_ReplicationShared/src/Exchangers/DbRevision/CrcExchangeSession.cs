/*
 * Pairs an exchange session type with a parameter collection whose item class matches it, plus a
 * document date range. Two constructors build an empty collection from a type and optional dates.
 * A third one rebuilds a filled collection from XML in the layout CrcExchangeParamCollection.ToXml
 * writes, creating each item through NewItem and FromXml and then adding it through AddItem.
 */
using System;
using System.Xml;
using System.Text;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers.DbRevision
{
    public class CrcExchangeSession
    {
        private ICrcExchangeParamCollection paramCollection;
        private DateTime docDateFrom;
        private DateTime docDateTo;


        public ICrcExchangeParamCollection ParamCollection
        {
            get { return paramCollection; }
        }

        public DateTime DocDateFrom
        {
            get { return docDateFrom; }
        }

        public DateTime DocDateTo
        {
            get { return docDateTo; }
        }

        public CrcExchangeSession(CrcExchangeSessionType type)
        {
            // MinValue stands for no date bound; the collection's ToXml leaves such dates out.
            this.docDateFrom = DateTime.MinValue;
            this.docDateTo = DateTime.MinValue;

            this.CreateCollection(type, this.docDateFrom, this.docDateTo);
        }

        public CrcExchangeSession(CrcExchangeSessionType type, DateTime ADocDateFrom, DateTime ADocDateTo)
        {
            this.docDateFrom = ADocDateFrom;
            this.docDateTo = ADocDateTo;

            this.CreateCollection(type, this.docDateFrom, this.docDateTo);
        }

        private void CreateCollection(CrcExchangeSessionType type, DateTime ADocDateFrom, DateTime ADocDateTo)
        {
            // Only three session types have an item class. For any other value no case matches,
            // paramCollection stays null and ParamCollection returns null.
            switch (type)
            {
                case CrcExchangeSessionType.DOC_LIST:
                    this.paramCollection = new CrcExchangeParamCollection<DocListRequestParam>(type, ADocDateFrom, ADocDateTo);
                    break;
                case CrcExchangeSessionType.CHECKSUM_LIST:
                    this.paramCollection = new CrcExchangeParamCollection<ChecksumListRequestParam>(type, ADocDateFrom, ADocDateTo);
                    break;
                case CrcExchangeSessionType.EXPORT_DOC_LIST:
                    this.paramCollection = new CrcExchangeParamCollection<ExportDocListRequestParam>(type, ADocDateFrom, ADocDateTo);
                    break;
            }
        }

        public CrcExchangeSession(XmlDocument doc)
        {
            XmlNode xmlRoot = doc.SelectSingleNode("/XML");
            string TypeName = xmlRoot.GetString("TYPE");
            CrcExchangeSessionType type = new CrcExchangeSessionTypeDescription(TypeName).Type;

            // Selects the same root node as above.
            XmlNode root_node = doc.SelectSingleNode("/XML");
            this.docDateFrom = root_node.GetDate("DATE_FROM");
            this.docDateTo   = root_node.GetDate("DATE_TO");
            // A missing upper bound becomes MaxValue, so the range is open at the top. Example:
            // XML with only DATE_FROM gives a range from that date to MaxValue. Unlike the other
            // constructors, this value is not MinValue, so the collection's ToXml would then write
            // a DATE_TO node.
            if (this.docDateTo == DateTime.MinValue)
                this.docDateTo = DateTime.MaxValue;
            

            CreateCollection(type, this.DocDateFrom, this.DocDateTo);
            // Skips reading items when the type had no matching item class.
            if (this.paramCollection != null)
            {
                XmlNodeList nodes = xmlRoot.SelectNodes("PARAMS/PARAM_ITEM");
                foreach (XmlNode node in nodes)
                {
                    // NewItem returns an item of the collection's own T, so AddItem's type test
                    // always accepts it.
                    ICrcExchangeParamItem item = this.paramCollection.NewItem();
                    item.FromXml(node);
                    this.paramCollection.AddItem(item);
                }
            }
        }
    }
}
