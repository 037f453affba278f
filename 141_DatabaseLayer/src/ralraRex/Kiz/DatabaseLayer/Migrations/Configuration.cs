/*
 * Sets up Entity Framework migrations for ExchangeInfoUnitContext, allowing automatic schema
 * updates and seeding no data.
 */
using System.Data.Entity.Migrations;

namespace ralraRex.Kiz.DatabaseLayer.Migrations
{
    public sealed class Configuration : DbMigrationsConfiguration<ExchangeInfoUnitContext>
    {

        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }

        /// <summary>
        /// Left empty, so nothing is inserted after a migration runs.
        /// </summary>
        protected override void Seed(ExchangeInfoUnitContext context)
        {
        }
    }

}
