/*
 * Small data holders for the transport side. One pairs a global code with an export mnemonic and
 * compares by value. One wraps a full path together with the FileSession built from it. One is a
 * plain pair of file name and body.
 */
using ralraRex.Replication;
using ReplicationLib;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;
using Ionic.Zip;

/// <summary>
/// Класс полностью аналогичный класс с одноименным названием реализованным в Publisher в проекте ReplicationLib
/// любое изменение в классе - обязательно согласовывать - так как классы во взаимодействии друг с другом.
/// </summary>

namespace ReplicationTransportLib
{
    #region ReplPairGlobalCode8ApMnemoCode

    public class ReplPairGlobalCode8ApMnemoCode
    {
        public string GLOBAL_CODE { get; set; }
        public string AP_EXPORT { get; set; }

        public ReplPairGlobalCode8ApMnemoCode(string aGLOBAL_CODE, string aAP_EXPORT)
        {
            this.GLOBAL_CODE = aGLOBAL_CODE;
            this.AP_EXPORT = aAP_EXPORT;
        }

        #region Сравнение
        /// <summary>
        /// Two pairs are equal only when both strings match exactly; null or an object of another
        /// type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ReplPairGlobalCode8ApMnemoCode x = obj as ReplPairGlobalCode8ApMnemoCode;
            if (x == null)
                return false;

            return GLOBAL_CODE == x.GLOBAL_CODE && AP_EXPORT == x.AP_EXPORT;
        }

        public override int GetHashCode()
        {
            // Both fields must be non-null here, or GetHashCode on them throws. The sum wraps on
            // overflow in the default unchecked context. Because addition is symmetric, swapping
            // the two values gives the same hash.
            return (GLOBAL_CODE.GetHashCode() + AP_EXPORT.GetHashCode()).GetHashCode();
        }

        #endregion

    }
    #endregion

    #region ReplSessionFile
    public class ReplSessionFile
    {
        public string FullFileName { get; set; }
        public FileSession FileSessionInfo { get; set; }

        public ReplSessionFile(string aFullFileName)
        {
            this.FullFileName = aFullFileName;
            // The FileSession is built from the same path only once, at construction, so setting
            // FullFileName later leaves FileSessionInfo unchanged.
            this.FileSessionInfo = new FileSession(aFullFileName);
        }
    }
    #endregion

    #region ContentSessionFile
    public class ContentSessionFile
    {
        public string FileName { get; set; }
        public string Body { get; set; }
    }
    #endregion
}
