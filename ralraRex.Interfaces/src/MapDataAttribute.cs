using System;
using System.Data;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Describes the column a business object property is stored in: its type, size, whether it
	/// takes NULL and whether it is the primary key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class MapDataAttribute : Attribute
	{
		private readonly DbType dbType;
		private readonly int size;
		private readonly bool isNullable;
		private bool primaryKey;

		public MapDataAttribute(DbType dbType)
			: this(dbType, 0, false)
		{
		}

		public MapDataAttribute(DbType dbType, int size)
			: this(dbType, size, false)
		{
		}

		public MapDataAttribute(DbType dbType, int size, bool isNullable)
		{
			this.dbType = dbType;
			this.size = size;
			this.isNullable = isNullable;
		}

		public DbType DbType
		{
			get { return dbType; }
		}

		public int Size
		{
			get { return size; }
		}

		public bool IsNullable
		{
			get { return isNullable; }
		}

		public bool PrimaryKey
		{
			get { return primaryKey; }
			set { primaryKey = value; }
		}
	}
}
