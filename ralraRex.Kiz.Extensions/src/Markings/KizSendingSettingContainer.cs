/*
 * Base node of a settings tree for KIZ sending, read and written by XmlSerializer. Each child list
 * is written as repeated elements named Document, Store, Contractor, ContractorGroup or Scheme,
 * with no wrapper. Lists yields the five lists in a fixed order. ListOf searches those lists by
 * element type, and GetAll walks them depth-first, yielding each item and then everything below
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Узел настройки отправки КИЗ: вложенные списки документов, складов, контрагентов, групп контрагентов и схем.
    /// </summary>
    [Serializable]
    public abstract class KizSendingSettingContainer
    {
        /// <summary>
        /// The lists start empty, so a new node can be enumerated by Lists and GetAll straight
        /// away.
        /// </summary>
        protected KizSendingSettingContainer()
        {
            Documents = new List<KizSendingSettingDocument>();
            Stores = new List<KizSendingSettingStore>();
            Contractors = new List<KizSendingSettingContractor>();
            ContractorGroups = new List<KizSendingSettingContractorGroup>();
            Schemes = new List<KizSendingSettingScheme>();
        }

        [XmlElement("Document")]
        public List<KizSendingSettingDocument> Documents { get; set; }

        [XmlElement("Store")]
        public List<KizSendingSettingStore> Stores { get; set; }

        [XmlElement("Contractor")]
        public List<KizSendingSettingContractor> Contractors { get; set; }

        [XmlElement("ContractorGroup")]
        public List<KizSendingSettingContractorGroup> ContractorGroups { get; set; }

        [XmlElement("Scheme")]
        public List<KizSendingSettingScheme> Schemes { get; set; }

        /// <summary>
        /// Вложенные списки узла.
        /// </summary>
        public IEnumerable<IList> Lists()
        {
            yield return Documents;
            yield return Stores;
            yield return Contractors;
            yield return ContractorGroups;
            yield return Schemes;
        }

        /// <summary>
        /// Вложенный список элементов вида <paramref name="itemType"/>; null - такого списка нет.
        /// </summary>
        public IList ListOf(Type itemType)
        {
            // Compares the first generic argument of each list's runtime type, so only an exact
            // type matches. Asking for a base type such as KizSendingSettingBase gives null.
            return Lists().FirstOrDefault(x => x.GetType().GetGenericArguments()[0] == itemType);
        }

        /// <summary>
        /// Все элементы узла и вложенных узлов.
        /// </summary>
        public IEnumerable<KizSendingSettingBase> GetAll()
        {
            foreach (var list in Lists())
            {
                // The foreach cast requires every element to derive from KizSendingSettingBase.
                foreach (KizSendingSettingBase item in list)
                {
                    yield return item;
                    // Each item's own GetAll results follow it directly. For a Store holding a
                    // Contractor, the order is Store, Contractor, then the next Store.
                    foreach (var child in item.GetAll())
                        yield return child;
                }
            }
        }
    }
}
