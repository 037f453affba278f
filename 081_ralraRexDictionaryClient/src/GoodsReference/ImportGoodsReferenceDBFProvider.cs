/*
 * Imports goods reference texts for one contractor from a DBF file. Each row becomes a
 * GOODS_INFORMATION record with the contractor id, text content type, code and a shortened
 * description. RunImport loads the records and wraps the qualifying ones in a single XML document.
 * It saves that document through the business layer, then logs per-error warnings and a summary
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.Common;
using ralraRex.Common.Enumeration;
using ralraRex.Common.ImpExp;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using Utils = ralraRex.Interfaces.Utils;
using Logger = ralraRex.Common.Logger;

namespace ralraRex.Dictionary.Client.GoodsReference
{
	public class ImportGoodsReferenceDBFProvider : ImpExpDBFProvider<GOODS_INFORMATION>
	{
		public const string SC_CODE = "Code";
		public const string SC_REFERENCE = "Reference";

		/// <summary>
		/// Stamped onto every imported record; each constructor sets it.
		/// </summary>
		private long mContractorId;

		public ImportGoodsReferenceDBFProvider(long pContractorId)
		{
			mContractorId = pContractorId;
		}

		public ImportGoodsReferenceDBFProvider(System.IO.FileInfo pDBFFileInfo, long pContractorId) : base(pDBFFileInfo)
		{
			mContractorId = pContractorId;
		}

		public ImportGoodsReferenceDBFProvider(string pFileName, long pContractorId) : base(pFileName)
		{
			mContractorId = pContractorId;
		}

		protected override string GetLoadDataQueryString()
		{
			// The alias keeps the code-page-converted column under the Reference name, so
			// GetListFromDS can read it through SC_REFERENCE.
			return string.Format("select {0}, CPCONVERT(866, 1251, {1}) as {1} from {2}", SC_CODE, SC_REFERENCE, ImpExpUtils.FileNameWithoutExtension(DBFFileInfo));
		}

		protected override IList<GOODS_INFORMATION> GetListFromDS(DataSet pDS)
		{
			IList<GOODS_INFORMATION> result = new List<GOODS_INFORMATION>();
			// A null or table-less dataset yields an empty list, not null.
			if (pDS == null || pDS.Tables.Count == 0) return result;

			DataTable dt = pDS.Tables[0];
			foreach (DataRow dr in dt.Rows)
			{
				GOODS_INFORMATION reference = new GOODS_INFORMATION();
				reference.ID_CONTRACTOR = Utils.GetLong(mContractorId);
				reference.CONTENT_TYPE = EGoodsInformationContentType.TXT;
				reference.CODE = Utils.GetLong(dr[SC_CODE]);
				reference.INFORMATION.ObjectFromString(Utils.GetString(dr[SC_REFERENCE]));
				string reference_text = reference.INFORMATION.ObjectToString().Trim();
				// The description is the trimmed text cut to 128 characters. A 300-character text
				// keeps its first 128, while a 50-character text stays whole. Math.Min stops
				// Substring from throwing on short text.
				reference.DESCRIPTION = Utils.GetString(reference_text.Substring(0, Math.Min(128, reference_text.Length)));
				result.Add(reference);
			}
			return result;
		}

		public override void RunImport()
		{
			IList<GOODS_INFORMATION> goodsReferenceList = LoadDataFromFile();
			if (goodsReferenceList == null) throw new Exception("Не удалось создать объект с данными импорта! Операция отменена.");
			GOODS_INFORMATION_BL goodsInformationBL = (GOODS_INFORMATION_BL)BLProvider.Instance.GetBL(typeof(GOODS_INFORMATION_BL));
			XmlDocument document = new XmlDocument();
			XmlNode root = DalcUtils.AddNode(document, document, "xml", null);
			foreach (GOODS_INFORMATION reference in goodsReferenceList)
			{
				// Records with a code of zero or less, or with empty text, are left out of the XML
				// but still count in the summary total.
				if (reference.CODE > 0 && !string.IsNullOrEmpty(reference.INFORMATION.ObjectToString()))
				{
					XmlNode rowNode = DalcUtils.AddNode(document, root, "row", null);
					reference.ToXml(document, rowNode);
				}
			}
			// The whole document is saved in one call, and the returned list holds one entry per
			// error.
			IList<ErrorInfo> pErrorInfoList = goodsInformationBL.SaveList(document);
			if (pErrorInfoList.Count > 0)
			{
				foreach (ErrorInfo info in pErrorInfoList)
				{
					Logger.Warning(info.ToString());
				}
				// For example, 10 loaded records and 2 errors log "imported 8 of 10".
				Logger.Inform(string.Format("Импорт завершен! Импортировано {0} из {1}.", goodsReferenceList.Count - pErrorInfoList.Count, goodsReferenceList.Count));
			}
			else Logger.Inform("Импорт успешно завершен!");
		}
	}
}
