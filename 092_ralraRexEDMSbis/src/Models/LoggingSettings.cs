/*
 * Write-only logging configuration: Create sends a folder path and a numeric level as text under
 * two keys, and Parse throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class LoggingSettings : IDocflowObject
    {
        /// <summary>
        /// Level starts at this value unless a caller changes it after construction.
        /// </summary>
        private const int DefaultLevel = 9;

        public LoggingSettings()
        {
            Level = DefaultLevel;
        }

        public string FilePath { get; set; }
        public int Level { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("Папка", FilePath);
            // The level is sent as its decimal text, so the default goes out as "9".
            result.Write("Уровень", Level.ToString());

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
