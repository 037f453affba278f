/*
 * Two business objects hold multi-company settings: a collection that wraps a list of settings
 * objects, and a settings object that holds contractor rows. Both report a fixed identity (empty
 * Guid, row id 1), so each stands as a single record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
	public class MultiCompanySettingsCollection : IBusinessObject
	{
		private readonly List<MultiCompanySettings> _settings = new List<MultiCompanySettings>();

		public List<MultiCompanySettings> Settings => _settings;

		public Guid RowGuid => Guid.Empty;

		public long RowId => 1;


		public string RowText => "Настройки";
	}

	public class MultiCompanySettings : IBusinessObject
	{
		private readonly List<DataRowItem> _contrators = new List<DataRowItem>();
		public List<DataRowItem> Contractors => _contrators;

		/// <summary>
		/// Rebuilt from the contractor list on every read, so the ID_CONTRACTOR values always match
		/// the current rows.
		/// </summary>
		[XmlProperty("ID_CONTRACTOR")]
		public long[] ContractorsLong => _contrators.Select(i => i.Id).ToArray();

		public Guid RowGuid => Guid.Empty;

		public long RowId => 1;
		public string RowText => String.Empty;
	}
}
