using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using Xunit;

namespace ralraRex.Movement.Tests
{
    /// <summary>
    /// The request editor the add/edit grid actions open through the request controller: the form
    /// is built, and only a new or saved request may be changed.
    /// </summary>
    public class RequestEditTests
    {
        [Fact]
        public void EditFormOpensAndOnlyNewOrSavedRequestIsEditable()
        {
            var controller = new RequestObjectController(null);
            using (var form = controller.EditForm)
                Assert.IsType<RequestForm>(form);

            Assert.True(controller.CanModifyObject(new REQUEST()));
            Assert.True(controller.CanModifyObject(new REQUEST { DOC_STATE = "SAVE" }));
            Assert.False(controller.CanModifyObject(new REQUEST { DOC_STATE = "PROC" }));
            Assert.False(controller.CanModifyObject(new REQUEST { DOC_STATE = "DEL" }));
        }
    }
}
