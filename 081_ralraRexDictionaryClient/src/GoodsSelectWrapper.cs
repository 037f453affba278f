using System;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.MetaData.Client.PluginFilter;
using System.Collections;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Selects goods through the GOODS2 plugin; filters go partly to the GoodsFilter component and
    /// partly straight to grid 0.
    /// </summary>
    public class GoodsSelectWrapper : BaseWrapper
    {
        /// <summary>
        /// плагин отбора Лекарственные средства
        /// </summary>
        private const string pluginCode = "GOODS2";
        /// <summary>
        /// фильтр грида по субстанции
        /// </summary>
        private const string substanceFilter = "SUBSTANCE_FILTER";
        /// <summary>
        /// фильтр грида по производителю
        /// </summary>
        private const string producerFilter = "PRODUCER_FILTER";
        /// <summary>
        /// фильтр по ...
        /// </summary>
        private const string advancedFilter = "@ADV_FILTER";
        /// <summary>
        /// глобальный индекс грида мастер-таблицы коэффициентов пересчета
        /// </summary>
        private const int scalingRatioGrid = 1;
        /// <summary>
        /// глобальный индекс грида штрих-кодов
        /// </summary>
        private const int barCodeGrid = 2;
        /// <summary>
        /// Серии
        /// </summary>
        private const int seriesGrid = 3;
        /// <summary>
        ///КОДЫ ПОСТАВЩИКОВ
        /// </summary>
        private const int codeContractorGrid = 4;
        /// <summary>
        /// АТС-КЛАССИФИКАТОР
        /// </summary>
        private const int atsClassifierGrid = 5;
        /// <summary>
        /// Тип фильтра
        /// </summary>
        public enum AdvFilterType
        {
            /// <summary>
            /// ПО ID_ST
            /// </summary>
            ID_SUBSTANCE,

            /// <summary>
            /// Синоним ID_SUBSTANCE. Имя значения (ToString) - колонка фильтра; ToString дает имя по
            /// отсортированному списку (двоичный поиск), и при синониме после основного имени это
            /// ID_SUBSTANCE. Порядок не менять.
            /// </summary>
            SUBSTANCE = ID_SUBSTANCE
        }

        /// <summary>
        /// ИД Субстанации
        /// </summary>
        [Obsolete]
        public long IdSubstance
        {
            // Goes through the GoodsFilter component rather than a grid filter, so it needs
            // ComponentList[0] to be a GoodsFilter.
            get { return this.Filter.FilterValues.Substance.ID ;}

            set { this.Filter.FilterValues.Substance.ID = value;}
        }

        /// <summary>
        /// седать фильтр по ...
        /// </summary>
        /// <param name="ft">поле ...</param>
        /// <param name="id">ID</param>
        public void SetAdvFilter(AdvFilterType ft, long id)
        {
            ArrayList _a = new ArrayList();
            // Builds text like "ID_SUBSTANCE = 42" from the enum name and id, for example ft =
            // ID_SUBSTANCE and id = 42.
            string _s = string.Format("{0} = {1}", ft.ToString(),id);
            _a.Add(_s);
            // Replaces the whole ADV_FILTER value with this one condition, unlike IdGoodsFilter,
            // which appends.
            this.PluginControl.Grid(0).SetFilterValues("ADV_FILTER", _a);
        }

        /// <summary>
        /// Название субстанции
        /// </summary>
        public string Substance
        {
            get { return this.Filter.FilterValues.Substance.Name ; }

            set { this.Filter.FilterValues.Substance.Name = value; }
        }

        /// <summary>
        /// ИД производителя
        /// </summary>
        public long IdProducer
        {
            get
            {
                // Throws if no producer filter value has been set, because element 0 is read and
                // cast to long.
                return (long)this.PluginControl.Grid(0).GetFilterValues(producerFilter)[0];
            }
            set
            {
                ArrayList _a = new ArrayList();
                _a.Add(value);
                this.PluginControl.Grid(0).SetFilterValues(producerFilter, _a);
            }
        }

        /// <summary>
        /// Название производителя
        /// </summary>
        public string Producer
        {
            get { return this.Filter.FilterValues.Producer.Name; }

            set
            {
                GoodsFilter _f = this.Filter;
                _f.FilterValues.Producer.Name = value;
                // Zeroes the producer id so that the name alone is used; setting the name drops
                // any earlier id.
                _f.FilterValues.Producer.ID = 0;
            }
        }

        /// <summary>
        /// ЛС
        /// </summary>
        public string Name
        {
            get { return this.NameFilter; }
            set { this.NameFilter = value; }
        }

        public System.Collections.Generic.ICollection<long> IdGoodsFilter
        {
            set {

                // Appends to any existing @ADV_FILTER condition with "and", so earlier conditions
                // stay.
                string _s = (string)this.PluginControl.Grid(0).GetParameterValue(advancedFilter);
                 
                if (!string.IsNullOrEmpty(_s))
                {
                    _s += " and ";
                }
                else
                {
                    _s = string.Empty;
                }

                // With ids 5 and 7 this builds "ID_GOODS in ( 5,7 )". An empty collection gives
                // "ID_GOODS in ( NULL )", which matches no rows.
                string[] _ids = new string[value.Count];
                int _i = 0;
                foreach (long _id in value)
                {
                    _ids[_i] = _id.ToString();
                    ++_i;
                }

                _s += string.Format("ID_GOODS in ( {0} )", _ids.Length == 0 ? "NULL" : string.Join(",", _ids));

                this.PluginControl.Grid(0).SetParameterValue(advancedFilter,_s);
            }
        }

        /// <summary>
        /// ID ЛС
        /// </summary>
        public long IdGoods
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }
        }

        /// <summary>
        /// ЛС
        /// </summary>
        public GOODS Goods
        {
            get 
            {
                GOODS_BL _gBl = (GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL));
                return (GOODS)_gBl.Load(this.IdGoods);
            }
        }

        /// <summary>
        /// ID коэффициента пересчета ЛС
        /// </summary>
        public long IdScalingRatio
        {
            // The numbers below are grid indexes for detail tables; grid 0 is the goods master
            // list.
            get { return this.GetGridSelectedId(GoodsSelectWrapper.scalingRatioGrid); }
        }

        /// <summary>
        /// Коэффициент пересчета ЛС
        /// </summary>
        public SCALING_RATIO ScalingRatio
        {
            get 
            {
                SCALING_RATIO_BL _srBl = 
                    (SCALING_RATIO_BL)BLProvider.
                    Instance.
                    GetBL(typeof(SCALING_RATIO_BL));
                return (SCALING_RATIO)_srBl.Load(this.IdScalingRatio);
            }
        }

        /// <summary>
        /// Bar код
        /// </summary>
        public long IdBarCode
        {
            get { return this.GetGridSelectedId(GoodsSelectWrapper.barCodeGrid); }
        }

        public long IdSeries
        {
            get { return this.GetGridSelectedId(GoodsSelectWrapper.seriesGrid); }
        }

        public long IdCodeContractor
        {
            get { return this.GetGridSelectedId(GoodsSelectWrapper.codeContractorGrid); }
        }

        public long IdAtsClassifier
        {
            get { return this.GetGridSelectedId(GoodsSelectWrapper.atsClassifierGrid); }
        }

        /// <summary>
        /// Код плагина
        /// </summary>
        protected override string PluginCode
        {
            get { return pluginCode; }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public string NameFilter
        {
            get { return this.Filter.FilterValues.Name; }
            set { this.Filter.FilterValues.Name = value; }
        }


        public Guid Contract
        {
            get { return this.Filter.Contract; }
            set { this.Filter.Contract = value; }
        }

        /// <summary>
        /// Контракт ГОСКОНТРАКТЫ
        /// </summary>
        public Guid GosContract
        {
            get { return this.Filter.IdGosContract; }
            set { this.Filter.IdGosContract = value; }
        }

        public DocTypeSelectGoods DocType
        {
            get { return this.Filter.DocType; }
            set { this.Filter.DocType = value; }
        }

        /// <summary>
        /// Agent purchase contractor
        /// </summary>
        public long IdContractorAp
        {
            get { return this.Filter.IdContractorAp; }
            set { this.Filter.IdContractorAp = value; }
        }

        /// <summary>
        /// Фильтр
        /// </summary>
        public GoodsFilter Filter
        {
            // Assumes the first plugin component is the GoodsFilter; the cast throws otherwise.
            get { return (GoodsFilter)this.PluginControl.ComponentList[0]; }
        }

        public MetaData.Client.PluginFormView Plugin
        {
            get { return this.PluginControl; }
        }
    }
}
