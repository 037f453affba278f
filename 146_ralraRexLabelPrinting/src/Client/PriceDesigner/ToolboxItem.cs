namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// One entry of the designer's toolbox: its caption, hint and the element it drops.
    /// </summary>
    public class ToolboxItem
    {
        public string Text { get; set; }

        public string Description { get; set; }

        public object Tag { get; set; }
    }
}
