using ReplicationLib;
using System;
using System.Security.Cryptography;
using System.Text;

namespace ReplicationTransportLib
{
    /// <summary>
    /// Wraps a message body with its data format and the SHA-256 hash of that body, so a receiver
    /// can check the content arrived unchanged.
    /// </summary>
    public class TransportContainer
    {
        /// <summary>
        /// Constructor to build Container from its content, computing the hash of the content
        /// </summary>
        /// <param name="contentType">The data format</param>
        /// <param name="content">The body of the message</param>
        public TransportContainer(EContentFormat contentType, string content)
        {
            if(content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }

            this.ContentType = contentType;
            this.Content = content;
            // The hash is taken once here; setting Content later through the property does not
            // refresh it.
            this.Hash = ComputeHash(content);
        }

        /// <summary>
        /// Parameterless form leaves Content and Hash null, for code that fills the properties
        /// afterwards.
        /// </summary>
        public TransportContainer()
        { }

        public EContentFormat ContentType { get; set; }

        public string Content { get; set; }

        public string Hash { get; set; }

        public static string ComputeHash(byte[] source)
        {
            if(source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            // SHA-256 yields 32 bytes, each written as two uppercase hex digits, so the result is
            // always 64 characters.
            StringBuilder sb = new StringBuilder(64);
            using (SHA256Managed sha256Managed = new SHA256Managed())
            {
                byte[] buffer = sha256Managed.ComputeHash(source);
                foreach (byte b in buffer)
                {
                    // produce the Hex values
                    sb.Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// This function creates a hash based on SHA256.  it does return as a hex
        /// which is what is most commonly used.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ComputeHash(string source)
        {
            // Hashes the UTF-8 bytes, so both sides must encode the text the same way to get
            // matching hashes; a null source throws from the encoder.
            return ComputeHash(Encoding.UTF8.GetBytes(source));
        }

    }
}
