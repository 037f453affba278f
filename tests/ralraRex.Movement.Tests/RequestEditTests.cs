using System;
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

        [Fact]
        public void RemovingADuplicateLineLeavesTheFirstLineFoundByGoods()
        {
            var request = new REQUEST();
            var first = new REQUEST_ITEM { ID_REQUEST_ITEM = Guid.NewGuid(), ID_GOODS_LONG = 7 };
            request.Items.Add(first);
            request.Items.Add(new REQUEST_ITEM { ID_REQUEST_ITEM = Guid.NewGuid(), ID_GOODS_LONG = 7 });

            request.Items.RemoveAt(1);

            Assert.Same(first, Assert.Single(request.FindByGoods(7, Guid.Empty)));
        }
    }
}
