/*
 * Reads a shared XML configuration file and serves it as a user's menu profile or as a table of
 * plugin descriptions. XmlProfile finds and parses config.xml on each call, then rewrites every
 * toolbar item's image attribute from a file path into that image's Base64 content. LoadMenus
 * returns this document as is, and LoadPlugins picks the plugin entries from it.
 */
using System;
using System.Text;
using ralraRex.Common;
using ralraRex.Interfaces;
using System.Xml;
using System.IO;
using System.Collections;

namespace ralraRex.Server.Core
{
   public class UserProfileDALC : DALCBase
    {
        //-------------------------------------------------------------------------------------
        public UserProfileDALC()
            : base(typeof(object))
        {
        }

        /// <summary>
        /// Загрузка
        /// </summary>
        private XmlDocument XmlProfile(long userId)
        {
            // Utils.FindFile gets the file name and a relative directory; the existence check that
            // follows turns a missing file into an exception naming the path.
            string fileName = Utils.FindFile("config.xml", "..\\..\\..\\ralraRex.Server");
            if (!File.Exists(fileName))
            {
                throw new Exception(String.Format("Конфигурационный файл [{0}] не найден", fileName));
            }

            XmlDocument profile = new XmlDocument();
            profile.Load(fileName);

            // преобразование иконок панели инструментов
            foreach (XmlNode attr in profile.SelectNodes("//item[@type='TOOLBAR']/toolbarItem/@image"))
            {
                string imageBase64 = null;
                String image = Utils.GetString(attr, ".");
                image = Utils.FindFile(image, "..\\..\\..\\ralraRex.Images");
                if (File.Exists(image))
                {
                    using (FileStream s = new FileStream(image, FileMode.Open, FileAccess.Read))
                    {
                        byte[] buffer = new byte[s.Length];
                        s.Read(buffer, 0, buffer.Length);
                        imageBase64 = Convert.ToBase64String(buffer);
                    }
                }
                // The attribute is overwritten whether or not the image file was found, so clients
                // receive image content instead of a path.
                attr.InnerText = imageBase64;
            }

            return profile;
        }

        public XmlDocument LoadMenus(long userId)
        {
           XmlDocument menus = XmlProfile(userId);
           return menus;
        }

        public Hashtable LoadPlugins(long userId)
        {
            XmlDocument profile = XmlProfile(userId);

            Hashtable ht = new Hashtable();
           
            XmlNode pluginsNode = profile.SelectSingleNode("//item[@type='PL']");
            // If the configuration has no item of type PL, pluginsNode is null and this line
            // throws.
            foreach (XmlNode node in pluginsNode.SelectNodes("plugin"))
            {
                PluginItem plugin = new PluginItem();
                plugin.Name = Utils.GetString(node, "@name");
                plugin.Tag = Utils.GetString(node, "@tag");
                plugin.Type = Utils.GetString(node, "@type");

                // Indexer assignment lets a repeated tag keep the last plugin read instead of
                // throwing as Add would.
                ht[plugin.Tag] = plugin;
            }

            return ht;
        }
    }
}
