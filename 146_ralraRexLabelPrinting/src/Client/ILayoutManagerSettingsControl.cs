namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// The control a layout manager gives for editing its settings.
    /// </summary>
    public interface ILayoutManagerSettingsControl
    {
    }
}
