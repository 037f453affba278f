/*
 * Holds a file's name, link and content. Create sends the name and Data, while Parse fills the
 * name and Url, so Data comes only from callers and Url only from parsing.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class File : IDocflowObject
    {
        public File()
        {
        }

        /// <summary>
        /// Delegates to Parse, so a null library object throws ArgumentNullException here.
        /// </summary>
        public File(DocflowAXLib.ISimpleObject simpleObject)
        {
            Parse(simpleObject);
        }

        public string FileName { get; set; }
        public string Url { get; set; }
        public string Data { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("Имя", FileName);
            result.Write("ДвоичныеДанные", Data);

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            FileName = simpleObject.Read("Имя");
            // Data is not read; a parsed file has Data null until a caller sets it.
            Url = simpleObject.Read("Ссылка");
        }
    }
}
