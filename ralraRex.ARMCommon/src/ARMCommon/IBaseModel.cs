namespace ralraRex.ARMCommon
{
    /// <summary>
    /// Источник данных окна, которым управляет презентер (BasePresenter).
    /// </summary>
    public interface IBaseModel
    {
    }
}
