using System.Data.Entity;
using ralraRex.EntityFramework.Entities;

namespace ralraRex.EntityFramework
{
	/// <summary>
	/// Entity Framework access to the suite's database, for the services that query it with LINQ.
	/// The database is the suite's own, so Entity Framework neither creates nor migrates it.
	/// </summary>
	public class Model : DbContext
	{
		static Model()
		{
			Database.SetInitializer<Model>(null);
		}

		public Model(string connectionString)
			: base(connectionString)
		{
		}

		public virtual DbSet<GOODS> GOODS { get; set; }

		public virtual DbSet<GOODS_DEFECT> GOODS_DEFECT { get; set; }

		public virtual DbSet<MV_SURVEY_QUESTION> MV_SURVEY_QUESTION { get; set; }
	}
}
