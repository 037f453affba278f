// Stand-in for DevExpress.XtraPrinting.BarCode.EAN128Generator: the GS1-128 symbology.
namespace DevExpress.XtraPrinting.BarCode
{
    public class EAN128Generator : BarCodeGeneratorBase
    {
        protected override string Name { get { return "GS1-128"; } }

        /// <summary>
        /// This stub ignores both when drawing, unlike DevExpress.
        /// </summary>
        public Code128Charset CharacterSet { get; set; }
        public bool HumanReadableText { get; set; } = true;
    }
}
