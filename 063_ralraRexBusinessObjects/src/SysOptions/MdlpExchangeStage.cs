using System.ComponentModel;

namespace ralraRex.BusinessObjects.SysOptions
{
    /// <summary>
    /// Этапы обмена с маркировкой
    /// </summary>
    public enum MdlpExchangeStage
    {
        /// <summary>
        /// После успешного завершения обмена с маркировкой
        /// </summary>
        [Description("После успешного завершения обмена с маркировкой")]
        CompletedSuccessfully = 0,

        /// <summary>
        /// После успешного создания задания для обмена с маркировкой
        /// </summary>
        [Description("После успешного создания задания для обмена с маркировкой")]
        Planned = 1,

        /// <summary>
        /// Упрощенный режим: то же, что Planned (коды в HOLD уже доступны)
        /// </summary>
        [Description("После успешного создания задания для обмена с маркировкой")]
        Simple = Planned
    }
}
