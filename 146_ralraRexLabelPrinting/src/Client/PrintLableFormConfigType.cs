namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Which document the label form is opened for; a revaluation act shows the price-change selections.
    /// </summary>
    public enum PrintLableFormConfigType
    {
        Base,
        RevaluationAct
    }
}
