/*
 * Supplies the dictionary actions with the producer edit form and a producer business-logic object
 * that is fetched on first use.
 */
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class ProducerDictionaryConfiguration : DictionaryActionConfiguration
	{
		private PRODUCER_BL businessLogicInterface;

		public override DialogBase CreateNewEditForm()
		{
			return new ProducerForm();
		}

		public override IDictionaryBL BusinessLogicInterface
		{
			get
			{
				// The object is fetched from the provider on first read and cached per
				// configuration instance, and each producer action builds its own instance.
				if (businessLogicInterface == null)
				{
					businessLogicInterface = (PRODUCER_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(PRODUCER_BL));
				}
				return businessLogicInterface;
			}
		}
	}
}
