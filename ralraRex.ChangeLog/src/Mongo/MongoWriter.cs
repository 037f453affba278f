using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Options;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Driver;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Mongo.Interfaces;

namespace ralraRex.ChangeLog.Mongo
{
	/// <summary>
	/// Keeps the change log in a MongoDB collection: one document per log record, its id the
	/// record's id. Reads the log back for the viewer.
	/// </summary>
	public class MongoWriter : IChangeLogWriter, IChangeLogReader
	{
		private static readonly object mapLock = new object();
		private readonly IMongoCollection<LogRecord> collection;

		public MongoWriter(IMongoConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			RegisterClassMaps();
			MongoClient client = new MongoClient(configuration.ConnectionString);
			collection = client.GetDatabase(configuration.DatabaseName).GetCollection<LogRecord>(configuration.CollectionName);
		}

		/// <summary>
		/// Guids are stored in the standard representation, and the extra values of a record may
		/// hold guids as well as plain values.
		/// </summary>
		public static void RegisterClassMaps()
		{
			lock (mapLock)
			{
				if (BsonClassMap.IsClassMapRegistered(typeof(LogRecord)))
					return;
				BsonClassMap.RegisterClassMap<LogRecord>(map =>
				{
					map.AutoMap();
					map.MapIdMember(r => r.Id).SetSerializer(new GuidSerializer(GuidRepresentation.Standard));
					map.MapMember(r => r.ExtProperties).SetSerializer(
						new DictionaryInterfaceImplementerSerializer<Dictionary<string, object>>(
							DictionaryRepresentation.Document,
							new StringSerializer(),
							new ObjectSerializer(BsonSerializer.LookupDiscriminatorConvention(typeof(object)), GuidRepresentation.Standard,
								type => ObjectSerializer.DefaultAllowedTypes(type) || type == typeof(Guid))));
					map.SetIgnoreExtraElements(true);
				});
			}
		}

		/// <summary>
		/// The record as the BSON document it is stored as.
		/// </summary>
		public static BsonDocument ToDocument(LogRecord record)
		{
			RegisterClassMaps();
			return record.ToBsonDocument();
		}

		public void Write(LogRecord record)
		{
			if (record == null)
				throw new ArgumentNullException("record");
			collection.InsertOne(record);
		}

		public Task WriteAsync(LogRecord record, CancellationToken cancellationToken)
		{
			if (record == null)
				throw new ArgumentNullException("record");
			return collection.InsertOneAsync(record, null, cancellationToken);
		}

		public IList<LogRecord> Read(string typeName, int count)
		{
			return collection.Find(r => r.TypeName == typeName)
				.SortByDescending(r => r.ChangedLocalUtc)
				.Limit(count)
				.ToList();
		}

		public void Dispose()
		{
		}
	}
}
