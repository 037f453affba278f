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
        [EnumMember]
        [Description("Справочник номенклатуры")]
        Ef = 0,

        /// <summary>
        /// Справочник ЕС
        /// </summary>
        [EnumMember]
        [Description("Справочник ЕС")]
        Es = 1,

        /// <summary>
        /// ГИС МТ
        /// </summary>
        [EnumMember]
        [Description("ГИС \"Мониторинг товаров\"")]
        Mt = 2,

        /// <summary>
        /// Руками
        /// </summary>
        [EnumMember]
        [Description("Вручную")]
        Manually = 3
    }
}
