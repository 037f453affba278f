/*
 * Checks that ReplRabbitReceiver references the replication domain assembly, whose
 * IBaseRepl2Entity types are the entities received. For such a type it checks the temp-table
 * script built from its properties, and it checks the reading of an entity from XML whose elements
 * carry the property names.
 */
using System;
using System.Linq;
using System.Xml;
using ralraRex.Replication.Domain;
using ralraRex.Replication.Domain.MetaData;
using ralraRex.Replication.Receiver;
using Xunit;

namespace ralraRex.Replication.Tests
{
	public class ReceiverTests
	{
		/// <summary>
		/// Its only property is enum-typed, which TempTableScriptCreator cannot map to a column
		/// type.
		/// </summary>
		private class EntityWithEnum : IBaseRepl2Entity
		{
			public EReplicationRmDirection DIRECTION { get; set; }
		}

		[Fact]
		public void ReceivedEntityTypeGetsItsStagingTable()
		{
			// The receiver handles only the domain's types that carry IBaseRepl2Entity.
			var accepted = typeof(ReplRabbitReceiver).Assembly.GetReferencedAssemblies().Any(a => a.Name == "ralraRex.Replication.Domain");
			Assert.True(accepted);
			// The interface is matched by its simple name, not by type identity, so
			// REPLICATION_ERROR is expected not to carry it at all.
			var types = typeof(LOT).Assembly.GetTypes().Where(q => q.GetInterface(typeof(IBaseRepl2Entity).Name) != null).ToList();
			Assert.Contains(typeof(SCALING_RATIO), types);
			Assert.DoesNotContain(typeof(REPLICATION_ERROR), types);

			string script = TempTableScriptCreator.GetScript(typeof(SCALING_RATIO));
			Assert.StartsWith("CREATE TABLE #T", script);
			Assert.Contains("[NUMERATOR] int NOT NULL", script);
			Assert.Contains("[DATE_DELETED] datetime NULL", script);
			Assert.Contains("[alias] nvarchar(max) NULL", script);
			// The opening parenthesis shows that the global id is the first column in the column
			// list.
			Assert.Contains("([ID_SCALING_RATIO_GLOBAL] uniqueidentifier NOT NULL", script);

			var e = Assert.Throws<Exception>(() => TempTableScriptCreator.GetScript(typeof(EntityWithEnum)));
			// The message names the enum by its full name, so the failing property type can be
			// found.
			Assert.Contains(typeof(EReplicationRmDirection).FullName, e.Message);
		}

		[Fact]
		public void EntityIsReadFromXmlByItsPropertyNames()
		{
			Guid id = Guid.NewGuid(), parent = Guid.NewGuid();
			var doc = new XmlDocument();
			doc.LoadXml("<XML><ID_LOT_GLOBAL>" + id + "</ID_LOT_GLOBAL><ID_PARENT>" + parent + "</ID_PARENT></XML>");

			var lot = (LOT)ObjectXmlSerializer.FromXml(doc, typeof(LOT));

			Assert.Equal(id, lot.ID_LOT_GLOBAL);
			Assert.Equal(parent, lot.ID_PARENT);
			// ID_SERIES_GLOBAL has no element in the XML and stays null.
			Assert.Null(lot.ID_SERIES_GLOBAL);
		}
	}
}
