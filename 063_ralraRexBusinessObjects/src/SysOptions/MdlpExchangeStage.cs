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
        Planned = 1
    }
}
