/*
 * Holds one SQL script's name, file base name and text, and moves them between an XML node and a
 * matching .sql file in a given folder. FromXml reads NAME and FILE, then loads the text from
 * folder/FILE.sql; ToXml writes both values and rewrites that file, both in code page 1251.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

using ralraRex.MetaData.Core;

namespace ralraRex.Scripts
{
    public class ScriptInfo
    {
        public ScriptInfo()
        {
            name = "Новый скрипт";
        }

        private string name;
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        private string file;
        public String FILE
        {
            get { return file; }
            set { file = value; }
        }

        private string text;
        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        public bool FromXml(XmlNode node, string folder)
        {
            name = Utils.GetString(node, "NAME");
            file = Utils.GetString(node, "FILE");

            string filename = Path.Combine(folder, file) + ".sql";
            // When this returns false, name and file have already been overwritten, while text
            // keeps its previous value.
            if (!File.Exists(filename)) { return false; }
            using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding(1251)))
            {
                this.text = sr.ReadToEnd();
            }
            return true;
        }
        public void ToXml(XmlNode node, string folder)
        {
            Utils.AddNode(node, "NAME", name);
            Utils.AddNode(node, "FILE", file);

            // Passing false truncates any existing file instead of appending to it.
            using (StreamWriter sw = new StreamWriter(Path.Combine(folder, file) + ".sql", false, Encoding.GetEncoding(1251)))
            {
                sw.Write(this.Text);
            }
        }
    }
}
