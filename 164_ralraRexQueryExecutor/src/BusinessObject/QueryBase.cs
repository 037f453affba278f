/*
 * Base for wrappers that compress, sign and track changes of query data. Strings are stored as a
 * zip archive holding their UTF-16 bytes in a single entry named "data". Create signs bytes with
 * RSA PKCS#1 over an MD5 digest, and Check verifies such a signature with the public key held
 * here. SaveState records an MD5 fingerprint of whatever the subclass writes in ToXml, and
 * IsChanged compares a fresh fingerprint against it, so SaveState must run first. A subclass's
 * ToXml may also update its wrapped object while producing that XML, so both calls can have side
 * effects.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using ralraRex.QueryExecutor.BusinessObject;
using ralraRex.MetaData.Core;
using Ionic.Zip;

namespace ralraRex.QueryExecutor.BusinessObject
{
    public abstract class QueryBase
    {
        /// <summary>
        /// Null until SaveState runs. It then holds the 16-byte MD5 of the serialized state, packed
        /// into a Guid for comparison.
        /// </summary>
        private Guid? _state;

        protected byte[] Create(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Compresses first, so the signature covers the zip bytes, which are the same
                // bytes Check receives. A null or empty string gives null.
                return Create(Compress(value));
            }

            return null;
        }

        protected byte[] Create(byte[] value)
        {
            // Null or empty input gives null instead of a signature.
            if (value == null || value.Length == 0)
            {
                return null;
            }

            using (var md5 = new MD5CryptoServiceProvider())
            {
                var hashValue = md5.ComputeHash(value, 0, value.Length);
                var cp = new CspParameters();
                // Uses the machine key store rather than the current user's profile store for the
                // key container.
                cp.Flags = CspProviderFlags.UseMachineKeyStore;
                using (var rsa = new RSACryptoServiceProvider(cp))
                {
                    var privKey =
                        "RSA_PRIVATE_KEY_XML_PLACEHOLDER";

                    rsa.FromXmlString(privKey);
                    var rsaFormatter = new RSAPKCS1SignatureFormatter(rsa);
                    rsaFormatter.SetHashAlgorithm("MD5");
                    // PKCS#1 v1.5 signature over the MD5 digest computed above.
                    return rsaFormatter.CreateSignature(hashValue);
                }
            }
        }

        protected bool Check(string value, byte[] key)
        {
            // The string is compressed again before checking, so this succeeds only if the fresh
            // zip bytes equal the ones that were signed.
            return Check(Compress(value), key);
        }

        protected bool Check(byte[] value, byte[] key)
        {
            // Empty data counts as valid whatever the key. Data that is present with a null or
            // empty signature fails.
            if (value == null || value.Length == 0)
            {
                return true;
            }

            if (key == null || key.Length == 0)
            {
                return false;
            }

            using (var md5 = new MD5CryptoServiceProvider())
            {
                var hashValue = md5.ComputeHash(value, 0, value.Length);
                var cp = new CspParameters();
                cp.Flags = CspProviderFlags.UseMachineKeyStore;
                using (var rsa = new RSACryptoServiceProvider(cp))
                {
                    var pubKey =
                        "<RSAKeyValue><Modulus>oE9RkHKy9UHLNsXUNP3PMKhey15TIPn/tL2lSxoYvF+naGWBlx5th/T0t392G6b8YKKZnnkOa8lYESFKImR0/UxIFn5eE77cRzNlhqvy+gWzRVnCzjYzKMneSZSnJ2OwWVeRm0DW9WBhW+GmWn3livNrt78wmKZTq6XY9IWHDds=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

                    rsa.FromXmlString(pubKey);
                    var rsaFormatter = new RSAPKCS1SignatureDeformatter(rsa);
                    rsaFormatter.SetHashAlgorithm("MD5");
                    // Uses the same MD5 digest and PKCS#1 scheme as Create, so only bytes
                    // identical to the signed ones verify.
                    return rsaFormatter.VerifySignature(hashValue, key);
                }
            }
        }

        protected byte[] Compress(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // Encoding.Unicode is UTF-16, and Decompress must decode with the same encoding to get
            // the original text back.
            var bytes = Encoding.Unicode.GetBytes(value);
            using (var mstream = new MemoryStream())
            {
                using (var zip = new ZipFile())
                {
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    zip.AddEntry("data", bytes);
                    zip.Save(mstream);
                    // The archive is saved into the memory stream before its bytes are copied out,
                    // while both objects are still open.
                    return mstream.ToArray();
                }
            }
        }

        protected string Decompress(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            // Reads only archives with an entry named "data", the layout Compress writes.
            using (var zip = ZipFile.Read(new MemoryStream(bytes)))
            {
                using (var mstream = new MemoryStream())
                {
                    var entry = zip["data"];
                    entry.Extract(mstream);
                    return Encoding.Unicode.GetString(mstream.ToArray());
                }
            }
        }

        /// <param name="root"></param>
        protected virtual void ToXml(XmlNode root)
        {
        }

        private string ToXml()
        {
            var doc = new XmlDocument();

            var rootGroups = Utils.AddNode(doc, "XML");
            // Virtual call: the subclass fills the root, and the base version adds nothing.
            ToXml(rootGroups);

            return doc.InnerXml;
        }

        public void SaveState()
        {
            var str = ToXml();
            var bytes = Encoding.Unicode.GetBytes(str);
            // An MD5 hash is exactly 16 bytes, the length the Guid(byte[]) constructor requires.
            _state = new Guid(MD5.Create().ComputeHash(bytes));
        }

        public bool IsChanged()
        {
            if (_state == null)
            {
                // Calling IsChanged before SaveState throws, because there is no baseline to
                // compare with.
                throw new Exception(string.Format("Состояние объекта [{0}] не было сохранено методом [ralraRex.QueryExecutor.BusinessObject.QueryBase.SaveState()]", GetType().FullName));
            }

            // Serializing again runs the subclass's ToXml, which may rewrite the wrapped object's
            // bytes and signature before the hash is taken.
            var str = ToXml();
            var bytes = Encoding.Unicode.GetBytes(str);
            var state = new Guid(MD5.Create().ComputeHash(bytes));
            return state != _state;
        }
    }
}
