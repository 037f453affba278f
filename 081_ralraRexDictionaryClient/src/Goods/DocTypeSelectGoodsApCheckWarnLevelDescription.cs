/*
 * Pairs a warn level with its display text, which is chosen once in the constructor. Two instances
 * are equal when their levels are equal.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    public class DocTypeSelectGoodsApCheckWarnLevelDescription
    {
        readonly DocTypeSelectGoodsApCheckWarnLevel _level;
        readonly string _description;

        public DocTypeSelectGoodsApCheckWarnLevelDescription(DocTypeSelectGoodsApCheckWarnLevel level)
        {
            _level = level;
            switch (level)
            {
                case DocTypeSelectGoodsApCheckWarnLevel.Warn:
                    _description = "Предупреждать, если товар не находится в активном ассртименте";
                    break;
                case DocTypeSelectGoodsApCheckWarnLevel.Deny:
                    _description = "Запретить подбор товаров не из активного ассортимента";
                    break;
                // None and any unnamed level both get the no-restriction text.
                default:
                    _description = "Не ограничивать";
                    break;
            }
            
        }

        public DocTypeSelectGoodsApCheckWarnLevel Level
        {
            get { return _level; }
        }

        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// The hash uses only Level, matching Equals, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Level.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as DocTypeSelectGoodsApCheckWarnLevelDescription;
            if (other != null)
                return other.Level == Level;
            // For any object that is not of this type, the check falls back to Object.Equals,
            // which compares references.
            return base.Equals(obj);
        }

        public override string ToString()
        {
            // Returning the description lets controls that display objects through ToString show
            // the text.
            return _description;
        }
    }
}
