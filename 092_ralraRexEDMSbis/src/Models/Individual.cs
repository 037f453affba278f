/*
 * Describes a private person by a 12-character taxpayer number and a name, for sending only.
 * Create writes both fields, and Parse throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Common.Exceptions;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Individual : IDocflowObject
    {
        private string inn;

        public string Inn
        {
            get { return inn; }
            set
            {
                // Only the length is checked, not the characters. A wrong length throws
                // InvalidInnException with the length and value in the message, and the previous
                // value is kept.
                if (value.Length != 12)
                    throw new InvalidInnException(
                        string.Format("Длина {0} строки '{1}' не соответствует формату ИНН физического лица (12 знаков)",
                                      value.Length, value));

                inn = value;
            }
        }

        public string Name { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("ИНН", Inn);
            // A missing name is sent as an empty string, while Inn is written as stored, which is
            // null if it was never set.
            result.Write ("Имя", Name??"");

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
