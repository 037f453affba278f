/*
 * Encrypts and decrypts strings with Rijndael in CBC mode and returns the ciphertext as base64
 * text. The private Encrypt and Decrypt overloads do the work. They derive a 256-bit key from a
 * passphrase and salt with PasswordDeriveBytes, take the initialization vector from an ASCII
 * string, and run the bytes through a CryptoStream. The public overloads pass in the class's fixed
 * constants, so text encrypted here can only be decrypted with those same constants. The marker
 * overloads use the same cipher only on strings tagged with a leading marker, and pass other
 * strings through unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ralraRex.Common
{
    /// <summary>
    /// Summary description for RijndaelSimple.
    /// </summary>
    public class RijndaelSimple2
    {
        /// <summary>
        /// Prefix that tags a string as encrypted. EncryptWithMarker keeps it in front of the
        /// ciphertext, and DecryptWithMarker strips it before decrypting.
        /// </summary>
        public const string EncryptMarker = "encr!!!";

        /// <summary>
        /// Cached length of the marker, 7 characters, used with Substring to cut the marker off and
        /// take the remainder.
        /// </summary>
        private static readonly int EncryptMarkerSize = EncryptMarker.Length;

        /// <summary>
        /// The passphrase and salt together decide the derived key, so changing either one leaves
        /// existing ciphertext undecryptable.
        /// </summary>
        private const string passPhrase = "PASSPHRASE_PLACEHOLDER";
        private const string saltValue = "SALT_PLACEHOLDER";
        /// <summary>
        /// Hash name and iteration count passed to PasswordDeriveBytes; they must match between
        /// encryption and decryption.
        /// </summary>
        private const string hashAlgorithm = "SHA1";
        private const int passwordIterations = 2;
        /// <summary>
        /// Encoded as ASCII, these 16 characters give the 16 bytes that the default 128-bit
        /// Rijndael block needs as an initialization vector. A string of another length would make
        /// CreateEncryptor and CreateDecryptor throw.
        /// </summary>
        private const string initVector = "@1B2c3D4e5F6g7H8";
        /// <summary>
        /// Key length in bits. The methods divide it by 8, so 256 requests 32 bytes from
        /// PasswordDeriveBytes.
        /// </summary>
        private const int keySize = 256;
        

        /// <summary>
        /// A private constructor means the class is used only through its static members.
        /// </summary>
        private RijndaelSimple2()
        {
        }

        /// <summary>
        /// Encodes plainText as UTF-8 and pads it to whole 16-byte blocks using the algorithm's
        /// default padding. An empty string still yields one block: 16 bytes, or 24 base64
        /// characters. A 20-byte input yields 32 bytes, or 44 characters.
        /// </summary>
        private static string Encrypt(
            string plainText
            , string passPhrase
            , string saltValue
            , string hashAlgorithm
            , int passwordIterations
            , string initVector
            , int keySize
           )
		{
            // Convert strings into byte arrays.
            // Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8 
            // encoding.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            // Convert our plaintext into a byte array.
            // Let us assume that plaintext contains UTF8-encoded characters.
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            
            // First, we must create a password, from which the key will be derived.
            // This password will be generated from the specified passphrase and 
            // salt value. The password will be created using the specified hash 
            // algorithm. Password creation can be done in several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate encryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(
                                                             keyBytes,
                                                             initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // FlushFinalBlock writes the padded last block, so the ToArray call that follows
                // it, still inside the using block, sees every block.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    // Start encrypting.
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

                    // Finish encrypting.
                    cryptoStream.FlushFinalBlock();

                    // Convert our encrypted data from a memory stream into a byte 
                    // array.
                    byte[] cipherTextBytes = memoryStream.ToArray();

                    // Convert encrypted data into a base64-encoded string.
                    string cipherText = Convert.ToBase64String(cipherTextBytes);

                    // Return encrypted string.
                    return cipherText;
                }
            }
		}

        /// <summary>
        /// Reverses Encrypt. It decodes the base64 text, decrypts it with a key and vector derived
        /// the same way, and turns the UTF-8 bytes back into a string. Every key parameter must be
        /// identical to the ones used for encryption.
        /// </summary>
        private static string Decrypt(
            string cipherText
            , string passPhrase
            , string saltValue
            , string hashAlgorithm
            , int passwordIterations
            , string initVector
            , int keySize
                   )
        {
            // Convert strings defining encryption key characteristics into byte
            // arrays. Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8
            // encoding.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes( initVector );
            byte[] saltValueBytes = Encoding.ASCII.GetBytes( saltValue );

            // Convert our ciphertext into a byte array.
            byte[] cipherTextBytes = Convert.FromBase64String( cipherText );

            // First, we must create a password, from which the key will be 
            // derived. This password will be generated from the specified 
            // passphrase and salt value. The password will be created using
            // the specified hash algorithm. Password creation can be done in
            // several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes( passPhrase,
                                                                   saltValueBytes,
                                                                   hashAlgorithm,
                                                                   passwordIterations );

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes( keySize / 8 );

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            using ( MemoryStream memoryStream = new MemoryStream(cipherTextBytes) )
            {
                // The buffer is sized to the ciphertext, which padding makes at least as long as
                // the plaintext. The string is built only from the decryptedByteCount bytes
                // actually read.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) 
                {
                    // Since at this point we don't know what the size of decrypted data
                    // will be, allocate the buffer long enough to hold ciphertext;
                    // plaintext is never longer than ciphertext.
                    byte[] plainTextBytes = new byte[ cipherTextBytes.Length ];

                    // Start decrypting.
                    int decryptedByteCount = cryptoStream.Read( plainTextBytes, 0, plainTextBytes.Length );

                    // Convert decrypted data into a string. 
                    // Let us assume that the original plaintext string was UTF8-encoded.
                    string plainText = Encoding.UTF8.GetString( plainTextBytes,
                                                               0,
                                                               decryptedByteCount);

                    // Return decrypted string.
                    return plainText;
                }
            }
        }

        /// <summary>
        /// Encrypts with the class constants. A null input returns null and never reaches
        /// Encoding.UTF8.GetBytes.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            if (plainText == null) return null;
            string result = Encrypt(plainText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            return result;
        }

        /// <summary>
        /// Decrypts text produced by Encrypt(string), and a null input returns null. Text that is
        /// not valid base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (cipherText == null) return null;
            
            string result = Decrypt(cipherText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            return result;
        }

        /// <summary>
        /// Если строка plainText начинается с метки EncryptMarker, зашифровывает
        /// остаток строки и возвращает его с меткой EncryptMarker в начале.
        /// Иначе ничего не меняет и возвращает plainText
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string EncryptWithMarker(string plainText)
        {
            // A null input returns null, and strings without the marker are returned as they are.
            if (plainText == null) return null;
            
            // Only the text after the marker is encrypted, and the marker is put back in front.
            // For "encr!!!abc", Substring(7, 3) yields "abc", and the result is "encr!!!" followed
            // by its base64 ciphertext. Passing that result in again would encrypt the base64 a
            // second time, because it too starts with the marker.
            if (plainText.StartsWith(EncryptMarker))
            {
                plainText = plainText.Substring(EncryptMarkerSize, plainText.Length - EncryptMarkerSize);
                return EncryptMarker + Encrypt(plainText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            }
            else
                return plainText;
        }

        /// <summary>
        /// Если строка cipherText начинается с метки EncryptMarker, убирает метку
        /// и возвращает расшифрованный остаток строки.
        /// Иначе ничего не меняет и возвращает cipherText
        /// </summary>
        /// <param name="cipherText"></param>
        /// <returns></returns>
        public static string DecryptWithMarker(string cipherText)
        {
            // A null input returns null. Text without the marker is returned unchanged, so plain
            // values stored next to marked ones read back as they are.
            if (cipherText == null) return null;

            // The length check stops Substring from throwing on strings shorter than the marker.
            // The comparison is then an exact match on the first 7 characters.
            if (cipherText.Length >= EncryptMarkerSize && cipherText.Substring(0, EncryptMarkerSize) == EncryptMarker)
            {
                cipherText = cipherText.Substring(EncryptMarkerSize, cipherText.Length - EncryptMarkerSize);
                // The marker is not part of the returned plaintext, so
                // DecryptWithMarker(EncryptWithMarker("encr!!!abc")) gives "abc".
                return Decrypt(cipherText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            }
            else
                return cipherText;
        }
    }
}
