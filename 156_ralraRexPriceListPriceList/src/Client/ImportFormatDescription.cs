/*
 * Maps each ImportFormat value to display text and a code string, and parses a code back into the
 * enum. Parse constructs a description for each enum value and returns the first whose code
 * matches. When nothing matches, it reports failure and hands back the default format. Equality
 * compares the wrapped format, so separately created descriptions of one format are equal.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using System;
    using System.Runtime.CompilerServices;

    public class ImportFormatDescription
    {
        public ImportFormatDescription(ImportFormat iFormat)
        {
            this.IFormat = iFormat;
            switch (iFormat)
            {
                case ImportFormat.EPRIKA:
                    this.Description = "Еприка";
                    this.Code = "EPRIKA";
                    return;

                case ImportFormat.LGOTA:
                    this.Description = "Льгота";
                    this.Code = "LGOTA";
                    return;

                case ImportFormat.FarmMarket:
                    this.Description = "ФармРынок-Заказы";
                    this.Code = "FarmMarket";
                    return;
            }
        }

        /// <summary>
        /// The out value is set to Default before the search, so callers get EPRIKA even on
        /// failure. For example, "FarmMarket" returns true with FarmMarket, but "FARMMARKET"
        /// returns false with EPRIKA, because Equals here is case-sensitive.
        /// </summary>
        public static bool Parse(string code, out ImportFormat importFormat)
        {
            Array allFormats = Enum.GetValues(typeof(ImportFormat));
            importFormat = Default;

            foreach (ImportFormat format in allFormats)
            {
                ImportFormatDescription fd = new ImportFormatDescription(format);
                if (fd.Code.Equals(code))
                {
                    importFormat = format;
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return this.Description;
        }

        public override bool Equals(object obj)
        {
            ImportFormatDescription ifd = obj as ImportFormatDescription;
            if (ifd != null)
            {
                // Descriptions compare by format; other objects fall back to reference equality.
                return ifd.IFormat == this.IFormat;
            }
            return base.Equals(obj);
        }

        public static ImportFormat Default
        {
            get
            {
                return ImportFormat.EPRIKA;
            }
        }

        public ImportFormat IFormat { get; private set; }
        public string Description { get; private set; }
        public string Code { get; private set; }
    }
}
