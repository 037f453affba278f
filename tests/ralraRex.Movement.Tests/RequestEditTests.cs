/*
 * Tests the request editor as its controller, item list and validation expose it. The controller
 * builds the edit form and decides by DOC_STATE whether a request may be changed. Goods lookups
 * are checked after a line is removed, and a new waiting selection's default is checked. The
 * items-count check is built by reflection, with the static SysMessage table swapped for an empty
 * one while its message is formed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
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
            // The controller is built with null and still has to produce its form.
            var controller = new RequestObjectController(null);
            using (var form = controller.EditForm)
                Assert.IsType<RequestForm>(form);

            // A request with no state and a SAVE one may be edited; PROC and DEL may not.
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

            // After RemoveAt, FindByGoods for goods 7 must return only the first line, so the
            // lookup follows removals.
            Assert.Same(first, Assert.Single(request.FindByGoods(7, Guid.Empty)));
        }

        [Fact]
        public void NewWaitingSelectionIsLastDays()
        {
            Assert.Equal(RequestWaitingSelection.LastDays, new REQUEST_WAITING().Selection);
        }

        [Fact]
        public void RequestWithAStoreButNoLinesFailsTheItemsCountCheck()
        {
            // The private static message table is swapped for an empty dictionary while the check
            // forms its message, then put back to null.
            var messages = typeof(SysMessage).GetField("_values", BindingFlags.NonPublic | BindingFlags.Static);
            messages.SetValue(null, new Dictionary<string, string>());
            // The check type is internal, so it is made by name; a store but no lines is the case
            // it reports.
            var check = (BaseValidationError)Activator.CreateInstance(typeof(REQUEST).Assembly.GetType("ralraRex.Request.Client.Validation.InvalidItemsCountValidationError"), new REQUEST { ID_STORE = 1 });
            messages.SetValue(null, null);
            Assert.False(string.IsNullOrEmpty(check.Message));
        }
    }
}
