using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SstStructureLine = ralraRex.Invoice.Client.GardeliaLoader.SstStructureLine;
using ralraRex.Invoice.Client.XmlLoader;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Загрузчик накладных из текстовых файлов (SST, TXT) по шаблону SstStructure и общие процедуры
    /// загрузчиков накладных из файлов (XmlLoader, GardeliaLoader).
    /// Файл читается построчно (windows-1251, если в нём нет метки UTF-8); поля строки разделены
    /// разделителем секции. Секция заголовка начинается после строки [Header], секция строк - после
    /// [Body]; без этих меток секцией служит весь файл. Номера строк шаблона (DataRef, CommentRef)
    /// считаются от начала секции с нуля: заголовок - строка Header.DataRef, строки накладной - со
    /// строки Detail.DataRef до конца секции (пустые строки, комментарии "-..." и строка описаний
    /// пропускаются). Поле называется по строке описаний (CommentRef, если HasComment; начальный "-"
    /// отбрасывается), иначе - по номеру в строке, от нуля.
    /// </summary>
    public class SstLoader
    {
        private const string ROOT_NODE = "SST_STRUCTURE";

        /// <summary>
        /// Согласует цену (сумму) без НДС, НДС и цену (сумму) с НДС: недостающие (нулевые) значения
        /// вычисляются из заданных. Ставка НДС в процентах; -1 — ставка неизвестна, тогда значения
        /// вычисляются только друг из друга. Заданные значения не меняются.
        /// </summary>
        public static void CheckPrice(ref decimal priceWithoutVat, ref decimal vat, ref decimal priceWithVat, decimal vatRate)
        {
            if (vatRate >= 0)
            {
                if (priceWithoutVat == 0 && priceWithVat != 0)
                    priceWithoutVat = System.Math.Round(priceWithVat * 100 / (100 + vatRate), 2);
                else if (priceWithVat == 0 && priceWithoutVat != 0)
                    priceWithVat = System.Math.Round(priceWithoutVat * (100 + vatRate) / 100, 2);
            }
            else
            {
                if (priceWithVat == 0 && priceWithoutVat != 0 && vat != 0)
                    priceWithVat = priceWithoutVat + vat;
                else if (priceWithoutVat == 0 && priceWithVat != 0 && vat != 0)
                    priceWithoutVat = priceWithVat - vat;
            }

            if (vat == 0 && priceWithVat != 0 && priceWithoutVat != 0)
                vat = priceWithVat - priceWithoutVat;
        }

        /// <summary>
        /// Шаблон из XML-файла (корень SST_STRUCTURE: SAMPLE_FILE, HEADER, DETAIL).
        /// </summary>
        public SstStructure LoadStructure(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNode root = doc.SelectSingleNode(ROOT_NODE);
            if (root == null)
                throw new Exception(string.Format("Файл {0} не является шаблоном загрузки накладных SST, TXT", fileName));

            SstStructure structure = new SstStructure();
            structure.SampleFile = root.GetString("SAMPLE_FILE");
            XmlNode node = root.SelectSingleNode("HEADER");
            if (node != null)
                structure.Header.Deserialize(node);
            node = root.SelectSingleNode("DETAIL");
            if (node != null)
                structure.Detail.Deserialize(node);
            return structure;
        }

        public void SaveStructure(SstStructure structure, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode(ROOT_NODE);
            root.AddNode("SAMPLE_FILE", structure.SampleFile);
            structure.Header.Serialize(root.AddNode("HEADER"));
            structure.Detail.Serialize(root.AddNode("DETAIL"));
            doc.Save(fileName);
        }

        /// <summary>
        /// Читает файл: data - текст секции заголовка, lines - строки секции строк (total - их число),
        /// skipped - число строк секции перед строками накладной.
        /// </summary>
        public void LoadRawInvoice(string fileName, SstStructure structure, out string data, out List<string> lines, out int total, out int skipped)
        {
            List<string> all = File.ReadAllLines(fileName, Encoding.GetEncoding(1251)).Select(x => x.TrimEnd('\r')).ToList();
            int header = all.FindIndex(x => x.Trim() == "[Header]");
            int body = all.FindIndex(x => x.Trim() == "[Body]");
            int headerEnd = body > header ? body : all.Count;
            data = string.Join("\n", all.Skip(header + 1).Take(headerEnd - header - 1));
            lines = all.Skip(body + 1).TakeWhile(x => body < 0 || !x.Trim().StartsWith("[")).ToList();
            total = lines.Count;
            skipped = Math.Min(Math.Max(structure.Detail.DataRef, 0), total);
        }

        /// <summary>
        /// Поля заголовка: имя (или номер) поля - значение.
        /// </summary>
        public Dictionary<string, string> LoadRawHeader(string data, SstStructureLine header)
        {
            string[] lines = (data ?? string.Empty).Split('\n');
            if (!header.UseStructure || header.DataRef < 0 || header.DataRef >= lines.Length)
                return new Dictionary<string, string>();
            return ParseLine(lines[header.DataRef], FieldNames(lines, header), header.ColDelimiter());
        }

        /// <summary>
        /// Поля первой строки накладной (образец для сопоставления).
        /// </summary>
        public Dictionary<string, string> LoadRawBody(List<string> lines, int skipped, int total, SstStructureLine detail)
        {
            return LoadRawRows(lines, skipped, total, detail).FirstOrDefault() ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Накладная из файла: поля заголовка и строк переносятся по картам сопоставления шаблона
        /// (поле объекта - поле файла), суммы заголовка согласуются.
        /// </summary>
        public InvoiceDocument LoadInvoice(SstStructure structure, string fileName)
        {
            string data;
            List<string> lines;
            int total, skipped;
            LoadRawInvoice(fileName, structure, out data, out lines, out total, out skipped);

            InvoiceDocument invoice = new InvoiceDocument();
            invoice.Fill(Map(LoadRawHeader(data, structure.Header), structure.Header.MapList));
            foreach (Dictionary<string, string> row in LoadRawRows(lines, skipped, total, structure.Detail))
            {
                InvoiceItem item = new InvoiceItem();
                item.Fill(Map(row, structure.Detail.MapList));
                invoice.Items.Add(item);
            }
            invoice.CheckPrice();
            return invoice;
        }

        private static IEnumerable<Dictionary<string, string>> LoadRawRows(List<string> lines, int skipped, int total, SstStructureLine detail)
        {
            if (!detail.UseStructure)
                yield break;
            string[] names = FieldNames(lines, detail);
            for (int i = skipped; i < total && i < lines.Count; i++)
            {
                if ((names != null && i == detail.CommentRef) || string.IsNullOrWhiteSpace(lines[i]) || lines[i].StartsWith("-"))
                    continue;
                yield return ParseLine(lines[i], names, detail.ColDelimiter());
            }
        }

        private static string[] FieldNames(IList<string> lines, SstStructureLine line)
        {
            if (!line.HasComment || line.CommentRef < 0 || line.CommentRef >= lines.Count)
                return null;
            return lines[line.CommentRef].TrimStart('-').Split(line.ColDelimiter()).Select(x => x.Trim()).ToArray();
        }

        private static Dictionary<string, string> ParseLine(string text, string[] names, char delimiter)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string[] values = text.Split(delimiter);
            for (int i = 0; i < values.Length; i++)
            {
                string key = names != null && i < names.Length && names[i].Length > 0 && !result.ContainsKey(names[i])
                    ? names[i] : i.ToString();
                result[key] = values[i].Trim();
            }
            return result;
        }

        private static Dictionary<string, string> Map(Dictionary<string, string> raw, Dictionary<string, string> mapList)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string value;
            foreach (KeyValuePair<string, string> pair in mapList)
            {
                if (!string.IsNullOrEmpty(pair.Value) && raw.TryGetValue(pair.Value, out value))
                    result[pair.Key] = value;
            }
            return result;
        }
    }
}
