/*
 * Decides whether a cash register reply has fully arrived, either as raw bytes or as XML text. The
 * byte form is checked by comparing its hex-string length with the size announced in the protocol
 * header.
 */
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.EvleRia
{
    /// <summary>
    /// Класс проверки полноты получения ответа от ККТ
    /// </summary>
    internal class PriroRiaDataVerifier : IDataVerifier
    {
        public bool RecievingCompleted( byte[] response )
        {
            // Длина ответа
            long ResponseLength = 0;
            // Ответ от ККТ
            string ResponseString = System.BitConverter.ToString( response ).Replace( "-", "" );

            // Длинна ответа по ЦПрОТ
            if( ResponseLength == 0 && CompressedProtocol.HeaderRecieved( ResponseString ) )
            {
                // Length in hex characters: each payload byte gives two digits, plus 70 and 32
                // fixed characters, so a 10-byte payload expects 70 + 20 + 32 = 122.
                ResponseLength = 70L + CompressedProtocol.GetPayloadSize( ResponseString ) * 2L + 32L;
                KKMLogger.AddLog( "Payload     Size:", ResponseLength.ToString() );
            }

            KKMLogger.AddLog( "Response  Length:", ResponseString.Length.ToString() );
            // Without a recognised header the expected length stays 0, so the reply counts as
            // incomplete. The match must be exact, so a longer buffer also fails.
            if( ResponseLength != 0 && ResponseString.Length == ResponseLength )
                return true;

            return false;
        }

        public bool RecievingCompleted( string response )
        {
            // The test is for an index above zero, so a closing tag found at the very start does
            // not count.
            if( response.IndexOf( "</ArmResponse>", System.StringComparison.InvariantCultureIgnoreCase ) > 0 )
                return true;
            return false;
        }
    }
}
