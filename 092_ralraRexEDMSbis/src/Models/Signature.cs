/*
 * Pairs a certificate with a signature file. Parse reads only the certificate and always leaves
 * Certificate non-null, using an empty CertificateInfo when the key is absent. Create writes both
 * nested objects, so it needs both properties set.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Signature : IDocflowObject
    {
        public Signature()
        {
        }

        /// <summary>
        /// Delegates to Parse; File stays null on signatures built this way.
        /// </summary>
        public Signature(DocflowAXLib.ISimpleObject simpleObject)
        {
            Parse(simpleObject);
        }

        public CertificateInfo Certificate { get; set; }
        public File File { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            // Certificate and File are dereferenced directly, so both must be assigned before
            // Create is called.
            result.WriteObject("Сертификат", Certificate.Create(docflow));
            result.WriteObject("Файл", File.Create(docflow));

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            var certificateData = simpleObject.ReadObject("Сертификат");

            // A missing certificate key gives an empty CertificateInfo rather than null, so
            // callers can read Certificate without a null check.
            Certificate = certificateData != null ?
                new CertificateInfo(certificateData) :
                new CertificateInfo();
        }
    }
}
