using ralraRex.CommonEx.UpdatePlan;
using ralraRex.MetaData.Core;
using ralraRex.UpdateManagmentPlan;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	public class UpdatePlanTests
	{
		[Fact]
		public void ANewUpdatePlanCanBeAccepted()
		{
			var plan = (UpdatePlan.UpdatePlan)new UpdatePlanController(null).Load(null, EEditMode.Add);

			// 201's AcceptPlanAction and EditUpdatePlanAction (IsPlanHasStatusNew) take a plan with
			// LAST_STATUS 5 as new; UpdatePlan_BL saves a new plan and resets an accepted one to it.
			Assert.Equal(5, plan.LAST_STATUS);
			Assert.NotEqual(plan.LAST_STATUS, (int)UpdateStatusType.Accepted);
		}
	}
}
