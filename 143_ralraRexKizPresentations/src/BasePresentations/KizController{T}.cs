namespace ralraRex.Kiz.Presentations.BasePresentations
{
    using System.Linq;

    using ralraRex.Kiz.Extensions.Markings;

    /// <summary>
    /// КИЗы строк документа на форме (IKizView): отсканированный КИЗ партии привязывается к
    /// строке этой партии.
    /// </summary>
    /// <typeparam name="T">Строка документа.</typeparam>
    public class KizController<T> where T : class, IKizEntity
    {
        private readonly IKizView<T> _view;

        public KizController(IKizView<T> view)
        {
            _view = view;
        }

        /// <summary>
        /// ignoreNotReady: форма принимает КИЗ, не готовый к продаже (KizNotReady ей не ошибка).
        /// </summary>
        public KizController(IKizView<T> view, bool ignoreNotReady)
            : this(view)
        {
            IgnoreNotReady = ignoreNotReady;
        }

        /// <summary>
        /// КИЗ, не готовый к продаже, форма не считает ошибкой.
        /// </summary>
        public bool IgnoreNotReady { get; private set; }

        /// <summary>
        /// Последний привязанный КИЗ не готов к продаже (IS_READY не установлен).
        /// </summary>
        public bool KizNotReady { get; private set; }

        /// <summary>
        /// Последний привязанный КИЗ уже был у строки (отсканирован повторно).
        /// </summary>
        public bool KizNotUnique { get; private set; }

        /// <summary>
        /// Число КИЗ у строки изменилось (AddKiz привязал новый КИЗ).
        /// </summary>
        public event System.EventHandler QuantityChanged;

        /// <summary>
        /// Привязывает КИЗ к строке его партии; null, строка другой партии или КИЗ, который уже
        /// есть у строки, ничего не меняют.
        /// </summary>
        public void Attach(KizLot kiz)
        {
            AddKiz(kiz);
        }

        /// <summary>
        /// Как Attach(kiz); refresh = false не перерисовывает таблицу и не поднимает QuantityChanged
        /// (загрузка многих КИЗ подряд: форма обновляется один раз после неё).
        /// </summary>
        public void Attach(KizLot kiz, bool refresh)
        {
            AddKiz(kiz, refresh);
        }

        /// <summary>
        /// Привязывает КИЗ к строке его партии и отдаёт строку и её КИЗ (уже бывший у строки или
        /// добавленный). Без КИЗ или без строки этой партии Entity и Kiz - null.
        /// </summary>
        public KizItemPair<T> AddKiz(KizLot kiz)
        {
            return AddKiz(kiz, true);
        }

        /// <summary>
        /// Отсканированный КИЗ: привязывает его к строке его партии и поднимает количество строки
        /// до суммы её КИЗ (строка, уже набранная поиском, не растёт дважды). КИЗ, уже бывший у
        /// строки, ничего не меняет; не готовый к продаже (если форма его не допускает) снова
        /// снимается со строки.
        /// </summary>
        public void IncreaseInQuantity(KizLot kiz)
        {
            KizItemPair<T> pair = AddKiz(kiz, false);
            if (pair.Entity == null || KizNotUnique)
                return;
            if (KizNotReady && !IgnoreNotReady)
            {
                pair.Entity.Kiz.Remove(pair.Kiz);
                return;
            }

            decimal quantity = pair.Entity.Kiz.Sum(x => x.QUANTITY > 0 ? x.QUANTITY
                : x.NUMERATOR > 0 && x.DENOMINATOR > 0 ? (decimal)x.NUMERATOR / x.DENOMINATOR : 1m);
            if (pair.Entity.QUANTITY < quantity)
                pair.Entity.QUANTITY = quantity;

            if (_view.ItemsView != null)
                _view.ItemsView.DataGridView.Invalidate();
            if (QuantityChanged != null)
                QuantityChanged(this, System.EventArgs.Empty);
        }

        private KizItemPair<T> AddKiz(KizLot kiz, bool refresh)
        {
            var pair = new KizItemPair<T>();
            KizNotReady = false;
            KizNotUnique = false;
            if (kiz == null || _view.Items == null)
                return pair;

            T entity = _view.Items.FirstOrDefault(x => x.ID_LOT_GLOBAL == kiz.ID_LOT_GLOBAL);
            if (entity == null)
                return pair;
            pair.Entity = entity;
            KizNotReady = !kiz.IS_READY;

            pair.Kiz = entity.Kiz.FirstOrDefault(x => (kiz.ID_KIZ_GLOBAL != System.Guid.Empty && x.ID_KIZ_GLOBAL == kiz.ID_KIZ_GLOBAL)
                || (!string.IsNullOrEmpty(kiz.GTIN_SGTIN) && x.GTIN_SGTIN == kiz.GTIN_SGTIN));
            if (pair.Kiz != null)
            {
                KizNotUnique = true;
                return pair;
            }

            pair.Kiz = new KizItem(kiz.BARCODE)
            {
                ID_KIZ_GLOBAL = kiz.ID_KIZ_GLOBAL,
                ID_LOT_GLOBAL = kiz.ID_LOT_GLOBAL,
                ID_DOCUMENT_ITEM = entity.ID_DOCUMENT_ITEM,
                ID_PARENT = kiz.ID_KIZ_PARENT,
                ID_KIZ_PALLET = kiz.ID_KIZ_PALLET,
                QUANTITY = kiz.QUANTITY,
                NUMERATOR = kiz.NUMERATOR,
                DENOMINATOR = kiz.DENOMINATOR,
                REMAIN = kiz.REMAIN,
                IS_READY = kiz.IS_READY,
                STATE = kiz.STATE
            };
            entity.Kiz.Add(pair.Kiz);

            if (!refresh)
                return pair;
            if (_view.ItemsView != null)
                _view.ItemsView.DataGridView.Invalidate();
            if (QuantityChanged != null)
                QuantityChanged(this, System.EventArgs.Empty);
            return pair;
        }
    }
}
