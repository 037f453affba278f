using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.Interfaces.Tests
{
	public class BusinessObjectTests
	{
		[Serializable]
		[DisplayNameEx("Роль")]
		public class ROLE : BusinessObject
		{
			protected long idRole;
			protected string name;

			[DisplayNameEx("#")]
			public long ID_ROLE { get { return idRole; } set { idRole = value; } }

			[DisplayNameEx("название")]
			public string NAME { get { return name; } set { name = value; } }
		}

		[Fact]
		public void ObjectIdIsReadAndWrittenThroughTheKeyPropertyOfTheClassName()
		{
			var role = new ROLE { ID_ROLE = 7 };
			Assert.Equal("ID_ROLE", role.PrimaryKey);
			Assert.Equal(7, role.ObjectId);
			role.ObjectId = 9;
			Assert.Equal(9, role.ID_ROLE);
		}

		[Fact]
		public void AnUpdateBetweenBeginEditAndEndEditNamesOnlyTheChangedFields()
		{
			var role = new ROLE { ID_ROLE = 1, NAME = "a" };
			Assert.Empty(role.GetUpdatedFields());
			role.BeginEdit();
			role.NAME = "b";
			Assert.Equal(new[] { "name" }, role.GetUpdatedFields().Cast<string>());
			role.CancelEdit();
			Assert.Equal("a", role.NAME);
			Assert.Empty(role.GetUpdatedFields());
		}

		[Fact]
		public void GetRefFindsTheReferencedObjectByPropertyAndType()
		{
			var reference = new BusinessEntityReference("ID_ROLE", "ROLE", "RoleBl", true, "NAME", true, "ID_ROLE");
			var referenced = new ROLE { ID_ROLE = 3, NAME = "admin" };
			var role = new ROLE { References = new IBusinessEntityReferenceInstance[] { new BusinessEntityReferenceInstance(reference) { RefObject = referenced } } };
			Assert.Same(referenced, role.GetRef(typeof(ROLE), "ID_ROLE"));
			Assert.Null(role.GetRef(typeof(string), "ID_ROLE"));
			Assert.Null(role.GetRef(typeof(ROLE), "ID_OTHER"));
			Assert.Equal("admin", reference.GetRefIdentifyValue(referenced));
			Assert.Equal(reference, new BusinessEntityReference("ID_ROLE", "ROLE", "RoleBl", true, "NAME", true, "ID_ROLE"));
		}

		[Fact]
		public void LocalizingRaisesRefsLocalizingOnceUntilTheObjectIsUnmarked()
		{
			var role = new ROLE();
			int raised = 0;
			role.RefsLocalizing += obj => raised++;
			role.LocalizeByReferences("B1");
			role.SetLocalized(true);
			role.LocalizeByReferences("B1");
			Assert.Equal(1, raised);
			role.SetLocalized(false);
			role.LocalizeByReferences("B1");
			Assert.Equal(2, raised);
		}

		[Fact]
		public void PropertyDescriptorsShowTheDisplayNamesAndSurviveSerialization()
		{
			PropertyDescriptorCollectionEx descriptors = PropertyAccessHelperFactory.Create(typeof(ROLE)).GetPropertyDescriptors();
			Assert.Equal("название", descriptors["NAME"].DisplayName);

			var role = new ROLE { NAME = "x" };
			PropertyAccessHelperFactory.Create(typeof(ROLE)).SetValue(role, "NAME", "y");
			Assert.Equal("y", descriptors["NAME"].GetValue(role));
			Assert.Null(PropertyAccessHelperFactory.Create(typeof(ROLE)).GetValue(role, "MISSING"));

			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, descriptors);
			stream.Position = 0;
			var copy = (PropertyDescriptorCollectionEx)new BinaryFormatter().Deserialize(stream);
			Assert.Equal(typeof(ROLE), copy.ComponentType);
			Assert.Equal("название", copy["NAME"].DisplayName);
		}

		[Fact]
		public void FieldAccessReadsProtectedFieldsAndFallsBackToProperties()
		{
			var role = new ROLE { ID_ROLE = 5 };
			IFieldAccessHelper helper = FieldAccessHelperFactory.Create(typeof(ROLE));
			Assert.Equal(5L, helper.GetValue(role, "idRole"));
			Assert.Equal(5L, helper.GetValue(role, "ID_ROLE"));
			helper.SetValue(role, "name", "z");
			Assert.Equal("z", role.NAME);
		}
	}
}
