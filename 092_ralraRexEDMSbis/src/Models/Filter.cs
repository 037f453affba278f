/*
 * Write-only search criteria: a date range, a mask, a type, and optionally our organization and a
 * contractor. Create always writes the four scalar fields and nests the two parties only when they
 * are set; Parse throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Filter : IDocflowObject
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string Mask { get; set; }
        public string Type { get; set; }
        public OurOrganization OurOrganization { get; set; }
        public Contractor Contractor { get; set; }
 
        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            // Dates go out as text with two-digit day and month and a four-digit year, joined by
            // literal dots; the time of day is dropped, and an unset date is still written as
            // DateTime's default.
            result.Write("ДатаС", FromDate.ToString("dd.MM.yyyy"));
            result.Write("ДатаПо", ToDate.ToString("dd.MM.yyyy"));
            result.Write("Маска", Mask);
            result.Write("Тип", Type);

            if (OurOrganization != null)
                result.WriteObject("НашаОрганизация", OurOrganization.Create(docflow));

            if (Contractor != null)
                result.WriteObject("Контрагент", Contractor.Create(docflow));

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
