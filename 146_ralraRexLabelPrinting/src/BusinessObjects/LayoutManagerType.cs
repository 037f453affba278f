namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// How a scenario lays its labels out: by XML templates on a page, or straight to a printer port.
    /// </summary>
    public enum LayoutManagerType
    {
        TemplateXml,
        Direct
    }
}
