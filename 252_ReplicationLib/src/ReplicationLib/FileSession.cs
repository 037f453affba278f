/*
 * Parses a replication archive name into session details. The constructor drops the directory part
 * and passes the bare name to Parce. Parce uppercases the name, splits it on '_' and '.', and uses
 * the first part to choose the model, the response flag, the codes and the session number. An
 * unknown prefix, or a name too short for the parts it reads, leaves IsOK false.
 */
using System;
using System.IO;
using ralraRex.Replication;

namespace ReplicationLib
{
    // информация о сессии из названия файла
    // REPL_XXXX_ALL_00257296.RAR
    // RESP_XXXX(CENTER)_ALL_00000123.RAR
    // DCT_ALLRP_ALL_00000123.RAR
    // RESPDCT_ALLRP_ALL_00000123.RAR
    public class FileSession
    {
        public string FileName { get; set; }
        public bool IsOK { get; set; }
        public bool IsResponce { get; set; }
        public EReplicationModel Model { get; set; }
        public string GlobalCodeFrom { get; set; }
        public string GlobalCodeFromNetwork { get; set; }
        public string GlobalCodeTo { get; set; }
        public string RestsDate { get; set; }
        public int SessionNumber { get; set; }


        public FileSession( string aFileName )
        {
            var fileName = Path.GetFileName( aFileName );
            Parce( fileName );
        }


        /// <summary>
        /// Returns 0 when the text is not a valid Int32, so a bad or overflowing session part reads
        /// as session 0; leading zeros are fine, e.g. "00000123" gives 123.
        /// </summary>
        private int ConvertToInt32Internal( string s )
        {
            var ret = 0;
            int int32;
            if( Int32.TryParse( s, out int32 ) ) ret = int32;
            return ret;
        }


        /// <summary>
        /// Splitting "B2(N1)" on the parentheses yields "B2", "N1" and an empty tail: the part
        /// before '(' is the sender code, "N1" is what GetGlobalCodeFromNetwork returns, and a code
        /// without '(' comes back whole here and as "" there.
        /// </summary>
        private string GetGlobalCodeFrom( string aGlobalCodeCondidate )
        {
            var sa = aGlobalCodeCondidate.Split( new[] { '(', ')' } );
            return sa[ 0 ];
        }


        private string GetGlobalCodeFromNetwork( string aGlobalCodeCondidate )
        {
            var sa = aGlobalCodeCondidate.Split( new[] { '(', ')' } );
            if( sa.Length <= 1 ) return "";
            return sa[ 1 ];
        }


        /// <summary>
        /// Парсит имя файла и заполняет поля класса
        /// </summary>
        /// <param name="aFileName"></param>
        /// <returns></returns>
        public FileSession Parce( string aFileName )
        {
            try
            {
                // Reset first so a rejected name leaves IsOK false and empty codes; IsResponce,
                // Model, RestsDate and SessionNumber are not reset and keep earlier values if
                // Parce runs again on the same instance.
                IsOK = false;        
                FileName = aFileName;
                GlobalCodeFromNetwork = "";
                GlobalCodeFrom = "";
                GlobalCodeTo = "";

                var fileName = Path.GetFileNameWithoutExtension( aFileName ).ToUpper();
                // Example: "REPL_A1_ALL_00257296.RAR" loses its extension and splits into REPL,
                // A1, ALL, 00257296, giving sender A1, receiver ALL and session 257296; fewer
                // parts throw on indexing and land in the catch.
                var fileNameParts = fileName.Split( new[] { '_', '.' } );

                if( fileNameParts[ 0 ] == "RESTS" )
                {
                    IsResponce = false;
                    Model = EReplicationModel.REST;
                    GlobalCodeFrom = fileNameParts[ 1 ] ?? "";
                    // Parts 20190102 and 1030 give "20190102 10:30"; a fourth part shorter than
                    // four characters throws and the name is rejected.
                    RestsDate = fileNameParts[ 2 ] + " " + fileNameParts[ 3 ].Substring( 0, 2 ) + ":" + fileNameParts[ 3 ].Substring( 2, 2 );
                    // Рассчитываем номер сессии выгрузки остатков. Номер равен кол-во минут от "1 января 2019" до текущей даты/времени сессии.
                    try
                    {
                        var startDate = new DateTime( 2019, 1, 1 );
                        var fileDate = DateTime.ParseExact( RestsDate, "yyyyMdd HH:mm", null );
                        var timeSpan = fileDate - startDate;
                        // Whole minutes since the start of 2019: 2 January 2019 10:30 gives 1440 +
                        // 630 = 2070, with any fraction truncated by the cast.
                        SessionNumber = (int)timeSpan.TotalMinutes;
                    }
                    catch
                    {
                        // If the date text does not parse, the fourth part is read as a plain
                        // number, or 0.
                        SessionNumber = ConvertToInt32Internal(fileNameParts[ 3 ]);
                    }
                }
                else switch( fileNameParts[ 0 ] )
                {
                    case "DCT":
                        IsResponce = false;
                        Model = EReplicationModel.DCT;
                        GlobalCodeFrom = fileNameParts[ 1 ] ?? "";
                        GlobalCodeTo = fileNameParts[ 2 ] ?? "";
                        SessionNumber = ConvertToInt32Internal( fileNameParts[ 3 ] );
                        break;

                    case "REPL":
                        IsResponce = false;
                        Model = EReplicationModel.DOC;
                        GlobalCodeFrom = fileNameParts[ 1 ] ?? "";
                        GlobalCodeTo = fileNameParts[ 2 ] ?? "";
                        SessionNumber = this.ConvertToInt32Internal( fileNameParts[ 3 ] );
                        break;

                    case "RESP":
                        IsResponce = true;
                        Model = EReplicationModel.DOC;
                        GlobalCodeFromNetwork = GetGlobalCodeFromNetwork( fileNameParts[ 1 ] ?? "" );
                        GlobalCodeFrom = GetGlobalCodeFrom( fileNameParts[ 1 ] ?? "" );
                        GlobalCodeTo = fileNameParts[ 2 ] ?? "";
                        SessionNumber = ConvertToInt32Internal(fileNameParts[ 3 ]);
                        break;

                    case "RESPDCT":
                        IsResponce = true;
                        Model = EReplicationModel.DCT;
                        GlobalCodeFromNetwork = GetGlobalCodeFromNetwork( fileNameParts[ 1 ] ?? "" );
                        GlobalCodeFrom = GetGlobalCodeFrom( fileNameParts[ 1 ] ?? "" );
                        GlobalCodeTo = fileNameParts[ 2 ] ?? "";
                        SessionNumber = ConvertToInt32Internal( fileNameParts[ 3 ] );
                        break;

                    default:
                        return this;
                }
                
                IsOK = true;
            }
            catch
            {
                // ignored
            }

            return this;
        }
    }
}
