namespace ralraRex.ARMCasher_CALROREX.BusinessObjects
{
    /// <summary>
    /// Лечебно-профилактическое учреждение, выписавшее рецепт.
    /// </summary>
    public class LPU
    {
        public long ID_LPU { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }
    }
}
