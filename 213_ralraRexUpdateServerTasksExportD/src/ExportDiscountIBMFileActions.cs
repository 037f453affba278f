/*
 * Performs the file steps the report tasks share: serializing a report to a local XML file, moving
 * it into place, and uploading it by FTP or SCP depending on the port.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM.Interfaces;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class ExportDiscountIBMFileActions
    {
        public void LocalSave<T>(T file, string path)
        {
            string pathToDirectory = Path.GetDirectoryName(path);

            if (pathToDirectory != null && !Directory.Exists(pathToDirectory))
            {
                Directory.CreateDirectory(pathToDirectory);
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof (T));
            // Overwrites any existing file and writes it in code page 1251. The empty namespace
            // list stops the serializer from adding xsi and xsd declarations to the root element.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding(1251)))
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                xmlSerializer.Serialize(sw, file, ns);
            }
        }

        public void Move(string sourceFilePath, string destFilePath)
        {
            string pathToDirectory = Path.GetDirectoryName(destFilePath);

            if (pathToDirectory != null && !Directory.Exists(pathToDirectory))
            {
                Directory.CreateDirectory(pathToDirectory);
            }

            // File.Move throws when the target exists, so an older copy is deleted first and the
            // new file replaces it.
            if (File.Exists(destFilePath))
            {
                File.Delete(destFilePath);
            }

            File.Move(sourceFilePath, destFilePath);
        }

        public void SendFileToServer(string localFilePath, string serverFilePath, string host,
            int port, string username, string password, string privateKeyPath)
        {
            IProtocolSender sender;

            // Port 21 selects the FTP sender; any other port value selects the SCP sender. Both
            // receive the same arguments.
            if (port != 21)
            {
                sender = new ScpSender();
            }
            else
            {
                sender = new FtpSender();
            }

            sender.SendFileToServer(localFilePath, serverFilePath, host, port, username, password, privateKeyPath);
        }
    }
}
