/*
 * Describes an organization by a 10-character taxpayer number, a KPP and a name, for sending only.
 * Create writes the three fields, and Parse throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Common.Exceptions;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class LegalEntity : IDocflowObject
    {
        private string inn;

        public string Inn
        {
            get { return inn; }
            set
            {
                // Same rule as for individuals but with length 10: a 12-character value throws
                // InvalidInnException and leaves the stored number unchanged.
                if (value.Length != 10)
                    throw new InvalidInnException(
                        string.Format("Длина {0} строки '{1}' не соответствует формату ИНН юридического лица (10 знаков)",
                                      value.Length, value));

                inn = value;
            }
        }

        public string Kpp { get; set; }

        public string Name { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            DocflowAXLib.SimpleObject result = docflow.CreateSimpleObject();

            result.Write("ИНН", Inn);
            // Kpp is written unchecked and may be null; only Name is replaced by an empty string
            // when missing.
            result.Write("КПП", Kpp);
            result.Write("Название", Name??"");

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
