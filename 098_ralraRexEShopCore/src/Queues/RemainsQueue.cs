/*
 * Supplies stock-remains messages to the base database queue. Each poll first runs a stored
 * procedure that collects remains for this node's contractor. Unless CollectOnly is set, it then
 * streams ESHOP_REMAINS rows newer than the last sent timestamp, in batches of up to 200. The
 * highest timestamp of each delivered batch is saved in the environment settings under
 * LastSendedRemainsStamp, so the next poll resumes after it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Remains;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.Messaging.Infrastructure;

namespace ralraRex.EShop.Core.Queues
{
	public class RemainsQueue : DatabaseQueue<RemainsMessage>
	{
		#region Members

		private static readonly string LastSendedRemainsStamp = "LastSendedRemainsStamp";
		private readonly IConnectionStringProvider _connectionStringProvider;
		private readonly IEshopEnvironment _environment;
		private readonly int _batchSize = 200;
		private Guid _idContractor;

		#endregion

		#region Constructors

		public RemainsQueue(LockManager lockManager, INodeConfiguration configuration,
			IConnectionStringProvider connectionStringProvider, IEshopEnvironment environment,
			IContractorCodeProvider contractorCodeProvider)
			: base(lockManager, configuration.CheckRemainsInterval)
		{
			if (connectionStringProvider == null)
			{
				throw new ArgumentNullException("connectionStringProvider");
			}
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (contractorCodeProvider == null)
			{
				throw new ArgumentNullException("contractorCodeProvider");
			}
			_connectionStringProvider = connectionStringProvider;
			_environment = environment;
			// The contractor id is resolved once from the node id and reused for every collection
			// run.
			_idContractor = contractorCodeProvider.GetId(configuration.IdNode);
		}

		#endregion

		#region Properties

		/// <summary>
		/// When true, a poll only runs the collection procedure and yields no messages.
		/// </summary>
		public bool CollectOnly { get; set; }

		#endregion

		#region Private methods

		private void CollectRemains()
		{
			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();
				// commandTimeout is in seconds, so the procedure may run for up to 540 seconds.
				connection.Query("exec dbo.USP_COLLECT_REMAINS @id", new { id = _idContractor }, commandTimeout: 9 * 60);
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// As an iterator, this runs nothing until the caller starts enumerating, and each new
		/// enumeration runs the collection again.
		/// </summary>
		protected override IEnumerable<RemainsMessage> GetMessages()
		{
			CollectRemains();
			if (CollectOnly)
			{
				yield break;
			}
			// Rows come ordered by TIMESTAMP, cast to bigint so they compare with the saved long
			// mark. A batch's maximum is therefore its last row.
			const string query = @"
select ID_STORE_GLOBAL as IdStore, ID_GOODS_GLOBAL as IdGoods, QUANTITY as Quantity, Cast([TIMESTAMP] as bigint) as [Timestamp] 
from dbo.ESHOP_REMAINS 
where [TIMESTAMP] > @Timestamp
order by [TIMESTAMP]";
			// With no saved mark, the default of 0 lets every row qualify.
			var stamp = _environment.GetLong(LastSendedRemainsStamp, 0);
			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();
				using (var reader = connection.Query<RemainsItem>(query, new { Timestamp = stamp }, buffered: false, commandTimeout:9*60).GetEnumerator())
				{
					int counter;
					RemainsMessage message;
					if (reader.MoveNext())
					{
						counter = 0;
						message = new RemainsMessage { Remains = new List<RemainsItem>() };
						do
						{
							// Example: 450 new rows give batches of 200, 200 and 50. Row 201 finds
							// the first batch full, so that batch is yielded and row 201 starts
							// the next one.
							if (counter < _batchSize)
							{
								message.Remains.Add(reader.Current);
								counter++;
							}
							else
							{
								counter = 0;
								yield return message;
								// This runs only when the caller resumes after the yielded batch,
								// so the mark advances only past batches the caller has moved
								// beyond.
								stamp = message.Remains.Max(i => i.Timestamp);
								_environment.SetLong(LastSendedRemainsStamp, stamp);
								message = new RemainsMessage { Remains = new List<RemainsItem>() };
								message.Remains.Add(reader.Current);
								counter++;
							}
						} while (reader.MoveNext());
						// Yields the last batch. Its mark is saved only if the caller asks for
						// another element afterwards.
						if (counter > 0)
						{
							yield return message;
							stamp = message.Remains.Max(i => i.Timestamp);
							_environment.SetLong(LastSendedRemainsStamp, stamp);
						}
					}
				}
			}
		}

		protected override void SaveMessage(RemainsMessage message)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
