using ralraRex.ActRevaluation2.Client;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using Xunit;

namespace ralraRex.Revaluation.Tests
{
    public class EditFormsTests
    {
        [Fact]
        public void ControllersBuildTheirEditForms()
        {
            using (var form = new ActRevaluation2Controller(null).EditForm)
                Assert.IsType<ActRevaluation2Form>(form);
            using (var form = new RevaluationRequestController().EditForm)
                Assert.IsType<RevaluationRequestForm>(form);
        }
    }
}
