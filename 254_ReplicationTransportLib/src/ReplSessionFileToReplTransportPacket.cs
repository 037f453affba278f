/*
 * Turns replication session files into transport packets and back. A file's bytes are
 * Base64-encoded into a ContentSessionFile and serialized to JSON with the shared JsonSettings.
 * That JSON goes into a ReplTransportPacket whose TransportContainer is tagged Json. Zip and Unzip
 * wrap a string in a one-entry in-memory archive and read it back. The generic Serialize and
 * Deserialize helpers move any object through a TransportContainer using the same settings. The
 * instance holds no mutable state, so one serializer can be reused for many packets, as
 * TransportByRabbit.Import does.
 */
using ralraRex.Replication;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReplicationLib;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ReplicationTransportLib
{
    public class ReplSessionFileToReplTransportPacket
    {
        /// <summary>
        /// Shared by every serialize and deserialize call here and by TransportByRabbit.Import.
        /// Null and default-valued members are left out of the JSON, dates are written in ISO form
        /// and output is indented. Objects with only a non-public parameterless constructor can
        /// still be rebuilt on read.
        /// </summary>
        public readonly JsonSerializerSettings JsonSettings =
        new JsonSerializerSettings() {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            DefaultValueHandling = DefaultValueHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            Formatting = Formatting.Indented
        };


        /// <summary>
        /// Written into the Version of every packet built here.
        /// </summary>
        private readonly string mVersion = "1.0.0.0";
        /// <summary>
        /// Name of the only archive entry Zip writes and Unzip looks for; archives written under
        /// another entry name cannot be read by Unzip.
        /// </summary>
        public const string mEntryName = "Content.json";


        //-----------------------------------
        public ReplSessionFileToReplTransportPacket()
        {
        }


        #region ReplTransportPacket

        //-----------------------------------
        public ReplTransportPacket CreateReplTransportPacket(ReplSessionFile replSessiponFile)
        {
            // Reads the whole file into memory before encoding, so the Base64 body is about four
            // thirds of the file size, e.g. a 3,000-byte file becomes a 4,000-character Body.
            var fileBytes = File.ReadAllBytes(replSessiponFile.FullFileName);

            ContentSessionFile sessionForTransportPacket = new ContentSessionFile {
                FileName = replSessiponFile.FileSessionInfo.FileName,
                Body = Convert.ToBase64String(fileBytes),
            };

            string json = JsonConvert.SerializeObject(sessionForTransportPacket, this.JsonSettings);
            this.Zip(json);

            // Created uses local time; TypeName records the content's full type name so a reader
            // knows to deserialize Container.Content as ContentSessionFile.
            ReplTransportPacket replTransportPacket = new ReplTransportPacket {
                Created = DateTime.Now,
                Version = mVersion,
                GlobalCodeFrom = replSessiponFile.FileSessionInfo.GlobalCodeFrom,
                GlobalCodeTo = replSessiponFile.FileSessionInfo.GlobalCodeTo,
                TypeName = typeof(ContentSessionFile).FullName,
				Container = new TransportContainer(EContentFormat.Json, json),
            };

            return replTransportPacket;
        }

        //-----------------------------------
        public ReplTransportPacket CreateReplTransportPacket(ReplFileSession8FileInfo replItem)
        {
            // Same packet layout as the overload above, but the path comes from FileInfo and the
            // name and sender/receiver codes from FileSession.
            var fileBytes = File.ReadAllBytes(replItem.FileInfo.FullName);

            ContentSessionFile sessionForTransportPacket = new ContentSessionFile {
                FileName = replItem.FileSession.FileName,
                Body = Convert.ToBase64String(fileBytes),
            };

            string json = JsonConvert.SerializeObject(sessionForTransportPacket, this.JsonSettings);

            ReplTransportPacket replTransportPacket = new ReplTransportPacket {
                Created = DateTime.Now,
                Version = mVersion,
                GlobalCodeFrom = replItem.FileSession.GlobalCodeFrom,
                GlobalCodeTo = replItem.FileSession.GlobalCodeTo,
                TypeName = typeof(ContentSessionFile).FullName,
                Container = new TransportContainer(EContentFormat.Json, json),
            };

            return replTransportPacket;
        }

        #endregion

        //-----------------------------------
        public byte[] Zip(string data)
        {
            // Save writes the complete archive into the memory stream, so ToArray still returns
            // all of it after the ZipFile has been disposed.
            using (MemoryStream compressedFileStream = new MemoryStream()) {
                using (ZipFile zipFile = new ZipFile()) {
                    //Create the file entry
                    zipFile.AddEntry(mEntryName, Encoding.UTF8.GetBytes(data));

                    //Save the zip file
                    zipFile.Save(compressedFileStream);
                }
                return compressedFileStream.ToArray();
            }
        }


        //-----------------------------------
        public string Unzip(byte[] bytes)
        {
            using (ZipFile readZip = ZipFile.Read(new MemoryStream(bytes)))
            using (MemoryStream zipFile = new MemoryStream())
            {
                // Single throws unless exactly one entry is named Content.json, so an archive with
                // no such entry, or several, fails here instead of returning partial text.
                readZip.Entries.Single(entry => entry.FileName.Equals(mEntryName)).Extract(zipFile);
                return Encoding.UTF8.GetString(zipFile.ToArray());
            }
        }


        //-----------------------------------
        public TransportContainer Serialize(object entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            var content = JsonConvert.SerializeObject(entity, this.JsonSettings);

            return new TransportContainer(EContentFormat.Json, content);
        }


        //-----------------------------------
        public JToken Deserialize(TransportContainer transportContainer)
        {
            if (transportContainer == null)
                throw new ArgumentNullException("transportContainer");

            // Parses Content as JSON whatever the container's Format says; malformed text makes
            // JToken.Parse throw.
            return JToken.Parse(transportContainer.Content);
        }


        //-----------------------------------
        public T Deserialize<T>(TransportContainer transportContainer)
        {
            if (transportContainer == null)
                throw new ArgumentNullException("transportContainer");

            // Uses the same settings as Serialize, so members left out as null or default come
            // back with their default values.
            return JsonConvert.DeserializeObject<T>(transportContainer.Content, this.JsonSettings);
        }

    }
}
