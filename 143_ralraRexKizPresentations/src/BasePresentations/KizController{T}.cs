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
        /// Привязывает КИЗ к строке его партии и отдаёт строку и её КИЗ (уже бывший у строки или
        /// добавленный). Без КИЗ или без строки этой партии Entity и Kiz - null.
        /// </summary>
        public KizItemPair<T> AddKiz(KizLot kiz)
        {
            var pair = new KizItemPair<T>();
            if (kiz == null || _view.Items == null)
                return pair;

            T entity = _view.Items.FirstOrDefault(x => x.ID_LOT_GLOBAL == kiz.ID_LOT_GLOBAL);
            if (entity == null)
                return pair;
            pair.Entity = entity;

            pair.Kiz = entity.Kiz.FirstOrDefault(x => (kiz.ID_KIZ_GLOBAL != System.Guid.Empty && x.ID_KIZ_GLOBAL == kiz.ID_KIZ_GLOBAL)
                || (!string.IsNullOrEmpty(kiz.GTIN_SGTIN) && x.GTIN_SGTIN == kiz.GTIN_SGTIN));
            if (pair.Kiz != null)
                return pair;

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

            if (_view.ItemsView != null)
                _view.ItemsView.DataGridView.Invalidate();
            if (QuantityChanged != null)
                QuantityChanged(this, System.EventArgs.Empty);
            return pair;
        }
    }
}
