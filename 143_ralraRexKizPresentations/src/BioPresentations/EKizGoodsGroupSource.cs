namespace ralraRex.Kiz.Presentations.BioPresentations
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Источник
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EKizGoodsGroupSource
    {
        /// <summary>
        /// Справочник номенклатуры
        /// </summary>
        [DataMember]
        [Description("Справочник номенклатуры")]
        Ef = 0,

        /// <summary>
        /// Справочник ЕС
        /// </summary>
        [DataMember]
        [Description("Справочник ЕС")]
        Es = 1,

        /// <summary>
        /// ГИС МТ
        /// </summary>
        [DataMember]
        [Description("ГИС \"Мониторинг товаров\"")]
        Mt = 2,

        /// <summary>
        /// Руками
        /// </summary>
        [DataMember]
        [Description("Вручную")]
        Manually = 3
    }
}
