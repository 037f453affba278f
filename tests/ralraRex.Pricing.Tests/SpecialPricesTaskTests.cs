using System;
using System.IO;
using ralraRex.UpdateServer;
using ralraRex.UpdateServer.Tasks;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class SpecialPricesTaskTests
    {
        [Fact]
        public void UpdateServerKnowsTheSpecialPricesTaskWithoutTaskLibraries()
        {
            var localDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Directory.CreateDirectory(Path.Combine(localDir, "Tasks"));
            var resolver = new TaskTypeAssemblyResolver(localDir);
            resolver.Reset();
            TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;

            ITaskSettings settings = JobStore.CreateTask(typeof(CalculateSpecialPricesTaskSettings).FullName);

            Assert.IsType<CalculateSpecialPricesTask>(settings.CreateTask());
        }
    }
}
