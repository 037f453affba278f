/*
 * Reads the XML body of a response archive. For a .rar path it pulls the entry named like the
 * archive but ending in .xml, and stores it reformatted by XDocument in Body. Other extensions
 * leave Body null; any failure is logged and Body stays null.
 */
using System;
using System.IO;
using System.Xml.Linq;
using ralraRex.Replication;


namespace ReplicationLib
{
    public class RespBody
    {
        public String FileName { get; set; }
        public String Body { get; set; }


        public RespBody( string aFullFileName )
        {
            try
            {
                var extension = Path.GetExtension( aFullFileName );
                if( String.Equals( extension, ".rar", StringComparison.CurrentCultureIgnoreCase ) )
                {
                    // E.g. X\RESP_A_B_1.RAR reads entry RESP_A_B_1.xml.
                    var fileName = Path.ChangeExtension( Path.GetFileName( aFullFileName ), ".xml" );
                    var text = ReplicationUtils.GetFileBodyFromArchive( aFullFileName, fileName );
                    Body = XDocument.Parse( text ).ToString();
                }
            }
            catch( Exception e )
            {
                ReplLog.Error("В FileSessionRespBody возникла ошибка при обработке файла: {0}", aFullFileName);
                ReplLog.Error(e.ToString());
            }
        }
    }
}
