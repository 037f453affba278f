/*
 * Turns a text file into XML by following the tree of TextField, TextBlock and TextCollection
 * formats rooted at TextInvoice. Process reads every line, builds one combined text from the
 * blocks sized One or Maximum, and hands it to the block overload of process. That overload splits
 * text into rows and passes each row to the collection overload. The collection overload splits a
 * row into field values, records them for its nesting depth and hands each child to the field
 * overload, which writes a value node or descends into a nested block. levelCollections,
 * collapsingCollections and currentLevel are shared by these recursive calls and are reset on each
 * Process call. Serialize and Deserialize keep the format under a MAPPING node after the base
 * data.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.GenericInvoiceLoader
{
    /// <summary>
    /// Итератор по строкам
    /// </summary>
    public class TextMapper : BaseMapper
    {
        /// <summary>
        /// Root block of the format tree, which Process walks and which Serialize and Deserialize
        /// persist.
        /// </summary>
        public RawFieldBlock<TextField, TextBlock, TextCollection> TextInvoice = 
            RawInvoice.Invoice<TextField, TextBlock, TextCollection>();

        
        /// <summary>
        /// Кодировка текстового файла
        /// </summary>
        public Encoding Encoding = Encoding.GetEncoding(1251);

        /// <summary>
        /// For each nesting depth, the field values split from the collection row being processed
        /// at that depth, so fields with a negative Level can read an enclosing row.
        /// </summary>
        private Dictionary<int, List<string>> levelCollections = new Dictionary<int, List<string>>();
        /// <summary>
        /// Collection name to the single output node shared by all its rows when Collapse is set;
        /// the first row's node is created under the block node and then reused.
        /// </summary>
        private Dictionary<string, XmlNode> collapsingCollections = new Dictionary<string, XmlNode>();
        
        /// <summary>
        /// Depth of the collection being processed; each collection call raises it while its fields
        /// are handled and lowers it when they are done.
        /// </summary>
        private int currentLevel = 0;

        public override object Invoice
        {
            get
            {
                return TextInvoice;
            }
        }

        /// <summary>
        /// Returns the XML built from the file; an IndexOutOfRangeException leaves the document
        /// filled only up to the point of failure.
        /// </summary>
        public override XmlDocument Process(string fileName)
        {
            List<string> fileContent = new List<string>();

            //чтение всего файла в память
            using (StreamReader reader = new StreamReader(fileName, Encoding))
            {
                string row;
                while ((row = reader.ReadLine()) != null)
                {
                    fileContent.Add(row);
                }
            }

            XmlDocument document = new XmlDocument();
            try
            {
                StringBuilder collections = new StringBuilder();

                // Block fields gathered from the tree under TextInvoice, processed in the order
                // returned.
                RawField<TextField>[] blocks = 
                    RawInvoice.GetFieldsByType<TextField,TextBlock,TextCollection>
                    (typeof(RawFieldBlock<TextField, TextBlock, TextCollection>), new RawField<TextField>[] { TextInvoice });

                //Специально для блоков, состоящих из одной строки, чтобы не мучатся, будем им ставить такой разделитель, которого точно не будет
                Dictionary<RawField<TextField>, string> tempSeparator = new Dictionary<RawField<TextField>, string>();
                Dictionary<RawField<TextField>, string> tempCollSeparator = new Dictionary<RawField<TextField>, string>();
                // The separators of One blocks are overwritten in the shared format objects, so
                // the finally below must run to put the saved values back for later calls and for
                // Serialize.
                try
                {
                foreach (RawField<TextField> field in blocks)
                {
                    RawFieldBlock<TextField, TextBlock, TextCollection> block = (RawFieldBlock<TextField, TextBlock, TextCollection>)field;
                    // Stays empty for Internal blocks, which only appear as text inside their
                    // parent collection.
                    string result = string.Empty;

                    switch (block.BlockFormatSpec.RowsCount)
                    {
                            //Блок состоит из одной строки. Поэтому просто получим его и напишем в выходной буфер сразу
                        case TextBlockSize.One:
                            // Character 0 becomes the block separator; the line is not expected to
                            // hold it, so splitting keeps the whole line as one row.
                            string temp = new string((char)0, 1);
                            string newSep = new string((char)1, 1);
                            // Original separators are saved before being overwritten; Add throws
                            // if the same block or collection is seen twice.
                            tempSeparator.Add(field, block.BlockFormatSpec.BlockSeparator);
                            tempCollSeparator.Add((RawField<TextField>)block.Collection, block.Collection.CollectionFormatSpec.FieldSeparator);
                            block.BlockFormatSpec.BlockSeparator = temp;
                            // DataRowIndex is 0-based, so 0 takes the first line read.
                            result = fileContent[block.BlockFormatSpec.DataRowIndex];
                            // Field separators become character 1 and a trailing one is ensured.
                            // With separator ";" the line "A;B" becomes "A", char 1, "B", char 1,
                            // which splits into "A", "B" and an empty last entry.
                            result = result.Replace(GetSeparator(block.Collection.CollectionFormatSpec.FieldSeparator), GetSeparator(newSep));
                            if (!result.EndsWith(GetSeparator(newSep)))
                            {
                                result += GetSeparator(newSep);
                            }
                            // The collection is told to split on character 1 to match the
                            // rewritten line.
                            block.Collection.CollectionFormatSpec.FieldSeparator = newSep;
                            break;

                            //Блок состоит из несколько строк. Следовательно надо брать данные до конца файла
                        case TextBlockSize.Maximum:
                            // Every line from DataRowIndex to the end is taken, each followed by
                            // the decoded block separator, so the separator set in the format must
                            // split them apart again.
                            for (int i = block.BlockFormatSpec.DataRowIndex; i < fileContent.Count; i ++)
                            {
                                result += fileContent[i] + GetSeparator(block.BlockFormatSpec.BlockSeparator);
                            }
                            break;
                    }

                    collections.Append(result);
                }

                string data = collections.ToString();
                
                // State is rebuilt so a previous file's collapsed nodes and level values do not
                // leak into this one.
                collapsingCollections = new Dictionary<string, XmlNode>();
                levelCollections = new Dictionary<int, List<string>>();
                currentLevel = 0;

                //И тут же обрабатываем
                process(data, this.TextInvoice, document);

                }
                finally
                {
                // Restores the separators swapped above, even when processing throws.
                foreach (KeyValuePair<RawField<TextField>, string> pair in tempSeparator)
                {
                    ((RawFieldBlock<TextField, TextBlock, TextCollection>)pair.Key).BlockFormatSpec.BlockSeparator = pair.Value;
                }
                foreach (KeyValuePair<RawField<TextField>, string> pair in tempCollSeparator)
                {
                    ((RawFieldCollection<TextField, TextCollection>)pair.Key).CollectionFormatSpec.FieldSeparator = pair.Value;
                }
                }
            }
            catch (IndexOutOfRangeException)
            { }
            // If IndexOutOfRangeException is raised, the document holds whatever was written
            // before it.
            return document;
        }

        /// <summary>
        /// Handles one child of a collection row; rows are that row's field values. A block with
        /// Level 0 takes its text from rows[FileFieldIndex]. A negative Level reads the values of
        /// an enclosing row instead.
        /// </summary>
        private void process(string[] rows, RawField<TextField> field, XmlNode outNode)
        {
            try
            {
                if (field is RawFieldCollection<TextField, TextCollection>)
                {
                    //ничего не делаем, коллекция сама себя распарсит
                }
                else if (field is RawFieldBlock<TextField, TextBlock, TextCollection>)
                {
                    if (field.FormatSpec.Level == 0)
                    {
                        string invoice = rows[field.FormatSpec.FileFieldIndex];
                        process(invoice, field as RawFieldBlock<TextField, TextBlock, TextCollection>, outNode);
                    }
                    else if (field.FormatSpec.Level < 0)
                    {
                        // Collection depth is currentLevel minus one, so Level -1 picks the parent
                        // row: inside a nested collection currentLevel is 2 and the key is 2 - 1 -
                        // 1 = 0, the top row.
                        List<string> current = levelCollections[currentLevel - 1 + field.FormatSpec.Level];
                        string invoice = string.Empty;
                        // The parent's values are joined with no separator between them to form
                        // the block's text.
                        for (int i = 0; i < current.Count; i++)
                        {
                            invoice += current[i];
                        }
                        process(invoice, field as RawFieldBlock<TextField, TextBlock, TextCollection>, outNode);
                    }
                }
                else
                {
                    string data = string.Empty;
                    // -1 means no position is set, so an empty node is written.
                    if (field.FormatSpec.FileFieldIndex != -1)
                    {
                        if (field.FormatSpec.Level == 0)
                        {
                            data = rows[field.FormatSpec.FileFieldIndex];
                        }
                        else if (field.FormatSpec.Level < 0)
                        {
                            List<string> rows2 = levelCollections[currentLevel - 1 + field.FormatSpec.Level];
                            // The last entry is excluded, which skips the empty value after the
                            // trailing separator of One blocks: with 3 entries only indexes 0 and
                            // 1 are read.
                            if (rows2.Count - 1 > field.FormatSpec.FileFieldIndex)
                            {
                                data = rows2[field.FormatSpec.FileFieldIndex];
                            }
                        }
                    }

                    // An empty value is still written when the position is unset or out of the
                    // enclosing row's range.
                    Utils.AddNode(outNode, field.Name, data);
                }
            }
            catch (IndexOutOfRangeException)
            { }
        }

        /// <summary>
        /// Splits one row into field values, keeping empty entries so positions stay stable.
        /// </summary>
        private void process(string data, RawFieldCollection<TextField, TextCollection> collection, XmlNode outNode)
        {
            try
            {
                string temp = data;
                string[] rows = temp.Split(new string[] { GetSeparator(collection.CollectionFormatSpec.FieldSeparator) }, StringSplitOptions.None);
                
                // Overwrites the entry for this depth, so only the latest row at each depth is
                // visible to nested fields.
                if (!levelCollections.ContainsKey(currentLevel))
                {
                    levelCollections.Add(currentLevel, new List<string>(rows));
                }
                else
                {
                    levelCollections[currentLevel] = new List<string>(rows);
                }
                currentLevel++;

                foreach (RawField<TextField> field in collection.Fields)
                {
                    // Without Collapse each row gets its own node and every field is written.
                    if (!collection.CollectionFormatSpec.Collapse)
                    {
                        process(rows, field, outNode);
                    }
                    else
                    {
                        // With Collapse, outNode is this same shared node, so a field already
                        // written by an earlier row is detected here.
                        XmlNode collNode = collapsingCollections[collection.Name];
                        bool found = false;
                        foreach (XmlNode tempNode in collNode.ChildNodes)
                        {
                            if (tempNode.Name == field.Name)
                            {
                                found = true;
                                break;
                            }
                        }
                        // Repeated rows add only their nested blocks, so plain values come from
                        // the first row and blocks accumulate under one node.
                        if (found)
                        {
                            if (field is RawFieldBlock<TextField, TextBlock, TextCollection>)
                            {
                                process(rows, field, outNode);
                            }
                        }
                        else
                        {
                            process(rows, field, outNode);
                        }
                    }
                }
                // Not reached when an IndexOutOfRangeException is caught, so the depth stays
                // raised in that case.
                currentLevel--;
            }
            catch (IndexOutOfRangeException)
            { }
        }

        /// <summary>
        /// Decodes a separator given as decimal character codes in braces; "{13}{10}" becomes a
        /// carriage return and line feed, "{9}" a tab. Any other text is returned as is.
        /// </summary>
        private string GetSeparator(string separator)
        {
            //Если сепаратор - набор ASCII кодов, то получим строку из них
            if (separator.StartsWith("{") && separator.EndsWith("}") && separator.Length > 2)
            {
                // Only one or two characters are allowed inside braces, so a code like {128} is
                // not matched at all.
                Regex pattern = new Regex(@"(\{(?<CharCode>([0-9a-fA-F]{1,2}))\})+?");
                Match matches = pattern.Match(separator);

                string temp = string.Empty;

                while (matches.Success)
                {
                    long charCode;
                    // Parsed as decimal; a matched code containing letters fails here and adds
                    // nothing.
                    bool res = long.TryParse(matches.Groups["CharCode"].Value, out charCode);

                    if (res)
                    {
                        char ansiCode = (char)charCode;
                        temp += ansiCode;
                    }

                    matches = matches.NextMatch();
                }
                // If nothing was decoded, the separator becomes an empty string.
                separator = temp;
            }
            return separator;
        }

        /// <summary>
        /// Splits a block's text into rows, drops empty ones and creates the block node with one
        /// collection node per row, or one shared node when Collapse is set.
        /// </summary>
        private void process(string s, RawFieldBlock<TextField, TextBlock, TextCollection> block, XmlNode outNode)
        {
            try
            {
                string temp = s;
                string[] rows = 
                    temp.Split(new string[] { GetSeparator(block.BlockFormatSpec.BlockSeparator) }, StringSplitOptions.RemoveEmptyEntries);

                XmlNode blockNode = Utils.AddNode(outNode, block.Name, "");
                foreach (string row in rows)
                {
                    XmlNode collNode = null;
                    // The shared node is keyed only by collection name, so later rows and later
                    // blocks using that collection write into the first one created.
                    if (block.Collection.CollectionFormatSpec.Collapse)
                    {
                        if (collapsingCollections.ContainsKey(block.Collection.Name))
                        {
                            collNode = collapsingCollections[block.Collection.Name];
                        }
                        else
                        {
                            collNode = Utils.AddNode(blockNode, block.Collection.Name, "");
                            collapsingCollections.Add(block.Collection.Name, collNode);
                        }
                    }
                    else
                    {
                        collNode = Utils.AddNode(blockNode, block.Collection.Name, "");
                    }
                    process(row, block.Collection, collNode);
                }
            }
            catch (IndexOutOfRangeException)
            { }
        }

        /// <summary>
        /// Reads the base data first, then the format tree from its MAPPING child, and returns that
        /// child.
        /// </summary>
        public override XmlNode Deserialize(XmlNode node)
        {
            XmlNode mnode = base.Deserialize(node);
            XmlNode mapping = mnode.SelectSingleNode("MAPPING");
            TextInvoice.Deserialize(mapping);
            return mapping;
        }

        /// <summary>
        /// Writes the base data and adds a MAPPING child holding the format tree, returning that
        /// child.
        /// </summary>
        public override XmlNode Serialize(XmlNode node)
        {
            XmlNode mnode = base.Serialize(node);
            XmlNode mapping = Utils.AddNode(mnode, "MAPPING", "");
            TextInvoice.Serialize(mapping);
            return mapping;
        }

    }

}
