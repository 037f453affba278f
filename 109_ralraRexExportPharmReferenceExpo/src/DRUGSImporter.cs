/*
 * Reads rows of a DBF table into EGK_TO_COD objects for the shared DbfImporter loop, taking
 * DRUG_ID as ID_EGK and DRUG_NAME as the name.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;

using ralraRex.CommonEx;
using ralraRex.Common;
using System.Data.SqlClient;

using ralraRex.Export.PharmReferenceExport.BusinessLogic;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.Client
{
	class DRUGSImporter : DbfImporter
	{
		public DRUGSImporter() { }
		public DRUGSImporter(BackgroundWorker worker) : base(worker)
		{ }

		/// <summary>
		/// Reinterprets text: the string is encoded to bytes with trg, and those same bytes are
		/// decoded with src, so characters stored under one code page come back as they read under
		/// the other.
		/// </summary>
		public static string Convert(string value, Encoding src, Encoding trg)
		{
			Decoder dec = src.GetDecoder();
			byte[] b = trg.GetBytes(value);
			int ntguCharCount = dec.GetCharCount(b, 0, b.Length);
			char[] targetChars = new char[ntguCharCount];
			dec.GetChars(b, 0, b.Length, targetChars, 0);

			return new string(targetChars);
		}

		protected override void ConvertReader(OleDbDataReader reader, out EGK_TO_COD egkToCod)
		{
			egkToCod = new EGK_TO_COD();
			egkToCod.ID_EGK = System.Convert.ToInt64(reader["DRUG_ID"]);
			egkToCod.DRUG_NAME = reader["DRUG_NAME"].ToString();
		}
	}
}
