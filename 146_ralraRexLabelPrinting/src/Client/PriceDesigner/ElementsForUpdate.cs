/*
 * Describes one replacement rule for template files: the identifier to find, the identifier to
 * write in its place, and which template section the rule applies to. PDXmlUpdateChecker builds a
 * list of these rules and matches OldID against the file text case-insensitively.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    #region публичные сущности
    #region класс ElementsForUpdate
    public class ElementsForUpdate //класс "подлежащий замене элемент"
    {
        #region приватные переменные
        private String _oldId = String.Empty; //старый идентификатор
        private String _newId = String.Empty; //новый идентификатор
        private Tags _tag = Tags.None;
        #endregion
        #region публичные методы
        /// <summary>
        /// Properties rules match values inside a Properties section, and FontStyle rules match the
        /// text of the FontStyle node. PDXmlUpdateChecker's switch drops None rules, so they never
        /// match.
        /// </summary>
        public enum Tags
        {
            None = 0,
            Properties = 1,
            FontStyle = 2
        }
        public ElementsForUpdate()
        {
            _oldId = String.Empty;
            _newId = String.Empty;
            _tag = Tags.None;
        }
        public ElementsForUpdate(String oldId, String newId, Tags tag)
        {
            _oldId = oldId;
            _newId = newId;
            _tag = tag;
        }
        public String OldID
        {
            get { return _oldId; }
            set { _oldId = value; }
        }
        public String NewID
        {
            get { return _newId; }
            set { _newId = value; }
        }
        public Tags Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        #endregion
    }
    #endregion
    #endregion
}
