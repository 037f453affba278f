using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    /// <summary>
    /// Фильтр списка мест хранения (STORE_PLACE_NEW): фильтр мест хранения и признак SHOW_EMPTY
    /// - показывать и места без товара (его включает выбор места для привязки партий).
    /// </summary>
    public class StorePlaceFilterComponent : global::ralraRex.Dictionary.Client.StorePlace.StorePlaceFilterComponent
    {
        [XmlProperty("SHOW_EMPTY")]
        public bool ShowEmpty { get; set; }
    }
}
