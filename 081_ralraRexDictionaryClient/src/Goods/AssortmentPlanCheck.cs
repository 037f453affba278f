/*
 * Bundles a document type with its assortment-plan warn level and one AssortmentPlanCache, so
 * repeated validations reuse both. The level is fetched from the database on first read, and the
 * cache is created on demand.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;

namespace ralraRex.Dictionary.Client.Goods
{
    public class AssortmentPlanCheck
    {
        readonly DocTypeSelectGoods _docType;
        AssortmentPlanCache _cache;

        /// <summary>
        /// The flag records whether the level was fetched, because the enum field's default value
        /// could also be a real level.
        /// </summary>
        bool _gotWarnLevel;
        DocTypeSelectGoodsApCheckWarnLevel _warnLevel;

        public AssortmentPlanCheck(DocTypeSelectGoods docType)
        {
            _docType = docType;
            _gotWarnLevel = false;
        }

        public DocTypeSelectGoodsApCheckWarnLevel WarnLevel
        {
            get
            {
                if (!_gotWarnLevel)
                {
                    _warnLevel = DocTypeSelectGoodsApCheck.GetWarnLevel(_docType);
                    _gotWarnLevel = true;
                }
                return _warnLevel;
            }
        }

        public AssortmentPlanCache Cache
        {
            get
            {
                if (_cache == null)
                    _cache = new AssortmentPlanCache();

                return _cache;
            }
        }
    }
}
