/*
 * Holds the data a contracts check needs for an import-remains document, presented as an
 * initial-balance document with payer and consignee fixed at 0. Callers set the supplier, store,
 * date and contract global id, fill Items, and call LoadContract to load the contract with its
 * goods through CONTRACTS_BL. Contract stays null until LoadContract is called. ValidationNeeded
 * starts as true, and Errors is an owned list for collected validation results.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Server;

namespace ralraRex.ImportRemains.Server {
	public class ImportRemainsContractsDoc : IContractsDoc {
		private readonly CONTRACTS_BL bl;

		private readonly List<IValidationError> errors = new List<IValidationError>();
		private readonly List<IContractsGoodsDocItem> items = new List<IContractsGoodsDocItem>();
        private bool validationNeeded = true;

		public ImportRemainsContractsDoc() {
			bl = new CONTRACTS_BL();
		}

        public long IdSupplier { get; set; }

        public long IdPayer {
			get { return 0; }
		}

        public long IdConsignee {
			get { return 0; }
		}

        public ContractsDocumentType DocumentType {
			get { return ContractsDocumentType.InitialBalance; }
		}

		public DateTime DocDate { get; set; }

		public Guid IdContractsGlobal { get; set; }

		public List<IContractsGoodsDocItem> Items {
			get { return items; }
		}

		public CONTRACTS_WITH_GOODS Contract { get; private set; }

		public bool ValidationNeeded {
			get { return validationNeeded; }
			set { validationNeeded = value; }
		}

		public List<IValidationError> Errors {
			get { return errors; }
		}

		public long IdStore { get; set; }

		public void LoadContract() {
			Contract = bl.LoadWithGoods(IdContractsGlobal);
		}
	}
}
