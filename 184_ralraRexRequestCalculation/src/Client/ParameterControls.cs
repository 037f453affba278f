using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.Request.Calculation.BusinessObjects;
using System.Windows.Forms;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Pairs a NeedsCalcType with its display text, which ToString returns. Equality depends on the
    /// type alone, so an instance can be compared directly with an enum value.
    /// </summary>
    public class NeedsCalcTypeDescription : IEquatable<NeedsCalcType>, IEquatable<NeedsCalcTypeDescription>
    {
        private string description;
        private NeedsCalcType type;
        public string Desscription
        {
            get { return description; }
        }
        public NeedsCalcType Type
        {
            get { return type; }
        }

        public NeedsCalcTypeDescription(NeedsCalcType type)
        {
            this.type = type;

            switch (type)
            {
                case NeedsCalcType.NoRemain:
                    this.description = "товар продается весь";
                    break;
                case NeedsCalcType.MinQtyRemain:
                    this.description = "товар остается в минимальном количестве";
                    break;
            }
        }
        public override string ToString()
        {
            return this.description;
        }

        public override bool Equals(object obj)
        {
            // Two descriptions are equal when their types match. Any other object falls back to
            // base equality.
            if (obj is NeedsCalcTypeDescription)
            {
                return ((NeedsCalcTypeDescription)obj).type == type;
            }
            else
                return base.Equals(obj);
        }

        #region IEquatable<NeedsCalcTypeDescription> Members

        public bool Equals(NeedsCalcTypeDescription other)
        {
            return type == other.type;
        }
        public bool Equals(NeedsCalcType other)
        {
            return type == other;
        }
        #endregion

    }

    /// <summary>
    /// Параметр настроек заявки учитывать дни неликвидности
    /// </summary>
    public class UnmarketableParam : IRequestParam, ICalculatableParam
    {
        //Количество дней неликвидности
        private int daysUnmarketable = 0;
        /// <summary>
        /// Количество дней неликвидности
        /// </summary>
        public int DaysUnmarketable
        {
            get { return daysUnmarketable; }
            set { daysUnmarketable = value; }
        }

        #region IRequestParam Members

        /// <summary>
        /// Выгрузка данных в xml-ноду
        /// </summary>
        /// <param name="node">Нода выгрузки</param>
        public void ToXml(XmlNode node)
        {
            // The value is written as a long and read back with GetInt.
            Utils.AddNode(node, "daysUnmarketable", (long)daysUnmarketable);
        }
        /// <summary>
        /// Загрузка данных из xml-ноды
        /// </summary>
        /// <param name="node">Нода для загрузки</param>
        public void FromXml(XmlNode node)
        {
            this.daysUnmarketable = Utils.GetInt(node, "daysUnmarketable");
        }
        /// <summary>
        /// Название параметра
        /// </summary>
        public string Name
        {
            get { return "Дней неликвидности"; }
        }
        /// <summary>
        /// Класс параметра
        /// </summary>
        public string ClassName
        {
            get { return "UnmarketableParam"; }
        }
        /// <summary>
        /// Тип параметра
        /// </summary>
        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Runtime; }
        }

        #endregion

        #region ICalculatableParam Members

        /// <summary>
        /// Выполнение расчета над заявкой
        /// </summary>
        /// <param name="request">Заявка</param>
        /// <param name="errorMessage">Сообщение об ошибке расчета</param>
        public void Calculate(BusinessObjects.REQUEST_CALCULATION request, out string errorMessage)
        {
            //Если есть промежуточные данные, используем их
            List<REQUEST_CALCULATION_ITEM> internalList;
            // Intermediate lists take priority when GetInternalLists returns them. CurrentList is
            // used only when it returns false.
            if (!request.GetInternalLists(out internalList))
            {
                CalculateList(request.CurrentList);
            }
            else
            {
                CalculateList(internalList);
            }

            // This parameter never reports an error; the message is always empty.
            errorMessage = String.Empty;
        }

        //Выполнение расчета на списке позиций заявки
        private void CalculateList(List<REQUEST_CALCULATION_ITEM> list)
        {
            //Получаем графики продаж для вычисления даты последней реализации товара
            Dictionary<Guid, List<NEED_GOODS_GRAPH>> graphDict = new Dictionary<Guid, List<NEED_GOODS_GRAPH>>();
            List<NEED_GOODS_GRAPH> graphList;

            // Only goods are processed here; groups are skipped.
            foreach (REQUEST_CALCULATION_ITEM rec in list.FindAll(delegate(REQUEST_CALCULATION_ITEM _item) { return !_item.IS_GROUP; }))
            {
                // Every non-group item starts out flagged. It stays flagged, and LAST_SALE_DATE is
                // left untouched, when no period has a graph record with positive QTY.
                rec.UNMARKETABLE_GOODS = true;

                foreach (PERIODS periodRec in rec.PERIODS)
                {
                    //выбираем только ненулевые записи графика
                    graphList = periodRec.GRAPH.FindAll(delegate(NEED_GOODS_GRAPH ngg) { return ngg.QTY > 0; });

                    //Если встретили ненулевую запись графика, сравниваем дату и при необходимости обновляем,
                    //в противном случае переходим к следующему периоду
                    if (graphList.Count == 0)
                        continue;
                    else
                    {
                        //Сортируем по убыванию даты
                        graphList.Sort(delegate(NEED_GOODS_GRAPH x, NEED_GOODS_GRAPH y)
                        {
                            // This sorts newest first, so graphList[0] is the latest sale within
                            // this period only.
                            return y.DATE.CompareTo(x.DATE);
                        });

                        //Выбираем первую запись
                        if (!graphDict.ContainsKey(rec.ID_GOODS))
                        {
                            // The first period with sales for this goods creates its list. Later
                            // periods add their latest sale to it.
                            graphDict.Add(rec.ID_GOODS, new List<NEED_GOODS_GRAPH>());
                        }
                        graphDict[rec.ID_GOODS].Add(graphList[0]);
                    }
                }

                //Выполняем расчет
                if (!graphDict.ContainsKey(rec.ID_GOODS))
                    continue;
                else
                {
                    // The dictionary holds the latest sale of each period for this goods. Sorting
                    // them newest first puts the latest sale across all periods at index 0.
                    graphDict[rec.ID_GOODS].Sort(delegate(NEED_GOODS_GRAPH x, NEED_GOODS_GRAPH y)
                    {
                        return y.DATE.CompareTo(x.DATE);
                    });

                    rec.LAST_SALE_DATE = graphDict[rec.ID_GOODS][0].DATE;

                    //Сравниваем с текущей датой
                    rec.UNMARKETABLE_GOODS = (DateTime.Now - rec.LAST_SALE_DATE).Days > DaysUnmarketable;
                }
            }

            //Расчет для групп
            List<REQUEST_CALCULATION_ITEM>  itemList;
            // Groups are handled after all goods, so the children's LAST_SALE_DATE values are
            // already computed.
            // Subgroups may appear after their parent, so the groups are processed once more for
            // each group inside a group. Each pass takes child group dates from the previous pass.
            List<REQUEST_CALCULATION_ITEM> groupList = list.FindAll(delegate(REQUEST_CALCULATION_ITEM _item) { return _item.IS_GROUP; });
            int subgroups = groupList.FindAll(delegate(REQUEST_CALCULATION_ITEM _item) { return _item.ID_GOODS_CLASSIFIER != Guid.Empty; }).Count;
            for (int pass = 0; pass <= subgroups; pass++)
            foreach (REQUEST_CALCULATION_ITEM rec in groupList)
            {
                // The children of a group are the items whose ID_GOODS_CLASSIFIER equals the
                // group's ID_GOODS. The filter does not exclude groups, so child groups count as
                // well.
                itemList = list.FindAll(delegate(REQUEST_CALCULATION_ITEM _item) { return _item.ID_GOODS_CLASSIFIER == rec.ID_GOODS; });

                // A group with no children keeps the LAST_SALE_DATE and UNMARKETABLE_GOODS values
                // it already had.
                if (itemList.Count == 0)
                    continue;
                else
                {
                    // The most recent child sale decides the group. A group is flagged only when
                    // even its latest-selling child is past the threshold.
                    itemList.Sort(delegate(REQUEST_CALCULATION_ITEM x, REQUEST_CALCULATION_ITEM y) { return y.LAST_SALE_DATE.CompareTo(x.LAST_SALE_DATE); });

                    rec.LAST_SALE_DATE = itemList[0].LAST_SALE_DATE;
                    rec.UNMARKETABLE_GOODS = (DateTime.Now - rec.LAST_SALE_DATE).Days > DaysUnmarketable;
                }
            }
        }

        #endregion
    }

    public class GoodsParam : IRequestParam
    {
        /// <summary>
        /// This list is null until Goods is set. ToXml writes nothing in that case.
        /// </summary>
        private List<Guid> goods;

        public List<Guid> Goods
        {
            get { return goods; }
            set { goods = value; }
        }

        #region IRequestParam Members

        public void ToXml(XmlNode root)
        {
            // A null or empty list writes no nodes.
            if (goods != null && goods.Count > 0)
            {
                foreach (Guid id in goods)
                {
                    // Empty ids are skipped, so only real goods ids are stored.
                    if (id != Guid.Empty)
                    {
                        Utils.AddNode(root, "GOODS", id);
                    }
                }
            }
        }

        public void FromXml(XmlNode root)
        {
        }

        public string Name
        {
            get { return "Товар"; }
        }

        public string ClassName
        {
            get { return "GoodsParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion
    }

    /// <summary>
    /// Параметр, отвечающий за скрытие позиций заявок с нулевой потребностью
    /// </summary>
    public class HideZeroNeedsParam : IRequestParam, ICalculatableParam
    {
        /// <summary>
        /// Off by default, so no items are hidden unless this is turned on.
        /// </summary>
        bool hideZeroNeeds = false;

        /// <summary>
        /// Скрыть товары с нулевой потребностью
        /// </summary>
        public bool HideZeroNeeds
        {
            get { return hideZeroNeeds; }
            set { hideZeroNeeds = value; }
        }

        #region IRequestParam Members

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "HIDE_ZERO_NEEDS", hideZeroNeeds);
        }
        public void FromXml(XmlNode root)
        {
            HideZeroNeeds = Utils.GetBool(root, "HIDE_ZERO_NEEDS");
        }

        public string Name
        {
            get { return "Скрыть нулевую потребность"; }
        }

        public string ClassName
        {
            get { return "HideZeroNeedsParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Runtime; }
        }

        #endregion

        #region ICalculatableParam Members

        public void Calculate(BusinessObjects.REQUEST_CALCULATION request, out string errorMessage)
        {
            // When hiding is off, every item passes, but CurrentList is still replaced by a new
            // list. When hiding is on, any item with NEEDS of zero or less is dropped, groups
            // included.
            request.CurrentList = request.CurrentList.FindAll(delegate(REQUEST_CALCULATION_ITEM item) { return !hideZeroNeeds || (hideZeroNeeds && item.NEEDS > 0); });
            errorMessage = String.Empty;
        }

        #endregion
    }

    public class GlobalGoodsParam : IRequestParam
    {
        /// <summary>
        /// This list starts out empty rather than null. The setter can still replace it with null,
        /// which the null check in ToXml handles.
        /// </summary>
        private List<Guid> goods = new List<Guid>();

        public List<Guid> Goods
        {
            get { return goods; }
            set { goods = value; }
        }

        #region IRequestParam Members

        public void ToXml(XmlNode root)
        {
            if (goods != null && goods.Count > 0)
            {
                foreach (Guid id in goods)
                {
                    if (id != Guid.Empty)
                    {
                        Utils.AddNode(root, "GOODS", id);
                    }
                }
            }
        }

        public void FromXml(XmlNode root)
        {
        }

        public string Name
        {
            get { return "Товары (глобальные)"; }
        }

        public string ClassName
        {
            get { return "GlobalGoodsParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion
    }

    /// <summary>
    /// Класс для выполнения сортировки позиций заявки
    /// </summary>
    class RequestItemsSorter : IComparer<REQUEST_CALCULATION_ITEM>
    {
        /// <summary>
        /// Ascending is the default until Direction is set.
        /// </summary>
        private ListSortDirection direction = ListSortDirection.Ascending;
        private RequestItemsSortType sortType;

        private Dictionary<int, REQUEST_CALCULATION_ITEM> orderDict 
            = new Dictionary<int, REQUEST_CALCULATION_ITEM>();

        /// <summary>
        /// Направление сортировки
        /// </summary>
        public ListSortDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        /// <summary>
        /// Тип сортировки
        /// </summary>
        public RequestItemsSortType SortType
        {
            get { return sortType; }
            set { sortType = value; }
        }

        #region IComparer<REQUEST_CALCULATION_ITEM> Members

        /// <summary>
        /// Выполнение сравнения двух объектов
        /// </summary>
        /// <param name="x">Первый объект</param>
        /// <param name="y">Второй объект</param>
        /// <returns>-1 - первый меньше, 0 - они равны, 1 - второй меньше</returns>
        public int Compare(REQUEST_CALCULATION_ITEM x, REQUEST_CALCULATION_ITEM y)
        {
            int result = 0;
            
            // A sort type not listed here leaves result at 0, so all items compare equal.
            switch (sortType)
            {
                case RequestItemsSortType.qty_sub:
                    result = x.QTY_SUB.CompareTo(y.QTY_SUB);
                    break;
                case RequestItemsSortType.retail_sum:
                    result = x.RETAIL_SUM.CompareTo(y.RETAIL_SUM);
                    break;
                case RequestItemsSortType.profit:
                    // Profit is the retail sum minus the supplier sum. For example, 150 − 100 =
                    // 50.
                    result = (x.RETAIL_SUM - x.SUPPLIER_SUM).CompareTo(y.RETAIL_SUM - y.SUPPLIER_SUM);
                    break;
                case RequestItemsSortType.abcgroup:
                    result = x.ABCCATEGORY.CompareTo(y.ABCCATEGORY);
                    break;
            }

            // Descending order is the ascending result with its sign flipped.
            if (direction == ListSortDirection.Descending)
                result *= -1;

            return result;
        }

        /// <summary>
        /// Сохранение порядка следования элементов
        /// </summary>
        /// <param name="items">Список элементов</param>
        public void SaveOrder(List<REQUEST_CALCULATION_ITEM> items)
        {
            // Items are keyed by position. Calling SaveOrder again replaces the earlier snapshot.
            orderDict.Clear();

            for (int i = 0; i < items.Count; i++)
                orderDict.Add(i, items[i]);
        }

        /// <summary>
        /// Восстановление порядка следования элементов
        /// </summary>
        /// <param name="items">Список элементов</param>
        public void RestoreOrder(List<REQUEST_CALCULATION_ITEM> items)
        {
            // Each index is looked up in the map filled by SaveOrder. The list must not be longer
            // than the one saved, and each position gets back the item saved there.
            for (int i = 0; i < items.Count; i++)
                items[i] = orderDict[i];

            // Clearing after the restore means each SaveOrder serves one RestoreOrder.
            orderDict.Clear();
        }
        #endregion
    }

    /// <summary>
    /// Класс тега для вкладки в окне параметров расчета заявки
    /// </summary>
    public class RequestCategoryTag
    {
        //Категория вкладки
        private string category;
        //Связанные с категорией контролы
        private List<IRequestParamMethods> controls = new List<IRequestParamMethods>();
        //Связанные с категорией параметры
        private List<IRequestParam> prms = new List<IRequestParam>();

        /// <summary>
        /// Создает новый класс тега вкладки окна параметров расчета заявки
        /// </summary>
        /// <param name="category">Категория вкладки</param>
        public RequestCategoryTag(String category)
        {
            this.category = category;
        }

        /// <summary>
        /// Связанные контролы
        /// </summary>
        public List<IRequestParamMethods> Controls
        {
            get { return controls; }
        }
        /// <summary>
        /// Связанные параметры
        /// </summary>
        public List<IRequestParam> Params
        {
            get { return prms; }
        }
        /// <summary>
        /// Категория вкладки
        /// </summary>
        public String Category
        {
            get { return category; }
        }

        /// <summary>
        /// Инициализация списка тегов для вкладок окна параметров расчета заявки
        /// </summary>
        /// <param name="categories">Список контролов на соответствующих вкладках</param>
        /// <param name="prms">Список параметров расчета</param>
        /// <returns>Список тегов для вкладок окна параметров расчета заявки</returns>
        public static List<RequestCategoryTag> InitTagList(List<IRequestParamMethods> categories, List<IRequestParam> prms)
        {
            List<RequestCategoryTag> tags = new List<RequestCategoryTag>();
            List<IRequestParam> tagPrms;

            // Each control adds its matching parameters to the tab for its category.
            foreach (IRequestParamMethods control in categories)
            {
                //Выбираем параметры, которые поддерживаются контролом
                tagPrms = new List<IRequestParam>();
                foreach (Type tp in control.SupportsParams)
                {
                    foreach (IRequestParam prm in prms)
                    {
                        // Only an exact type match counts; a subclass of a supported type is not
                        // picked up. A type listed twice in SupportsParams adds the same parameter
                        // twice.
                        if (prm.GetType() == tp)
                            tagPrms.Add(prm);
                    }
                }

                //Отфильтруем вкладки, если нет необходимости создавать новую, записываем информацию
                //в существующую, в противном случае создаем новую вкладку с тегом
                bool foundTag = false;
                foreach (RequestCategoryTag tag in tags)
                {
                    // Controls that share a Category go into one tab. Tabs keep the order in which
                    // each category first appears.
                    if (tag.Category == control.Category)
                    {
                        tag.Controls.Add(control);
                        tag.Params.AddRange(tagPrms);

                        foundTag = true;
                        break;
                    }
                }
                if (!foundTag)
                {
                    RequestCategoryTag tag = new RequestCategoryTag(control.Category);
                    tag.Controls.Add(control);
                    tag.Params.AddRange(tagPrms);
                    tags.Add(tag);
                }
            }

            return tags;
        }
    }
}
