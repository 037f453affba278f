/*
 * Exception type that carries only a message text, passed on to Exception.
 */
namespace ExtRefSystemExport.Client
{
    using System;

    public class ExtRefSystemFilterExportException : Exception
    {
        public ExtRefSystemFilterExportException(string message)
            : base(message)
        { }
    }

}
