/*
 * Checks two things. The Evotor service's private BuildContainer must resolve the session and
 * cheque data-manager interfaces to the cheque server's business-logic types. The internet-order
 * validation error must refuse a cheque line according to the prepayment kind and the option
 * flags. The Validate helper builds the validation option and a one-line cheque. It then creates
 * the error type by name from the ARMCasherNew assembly and returns the error's Message. An empty
 * Message means the line passed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Autofac;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Cheque.Server;
using ralraRex.Cheque.Server.Interfaces;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class InternetOrderTests
    {
        [Fact]
        public void EvotorService_ContainerGivesTheChequeServerDataManagers()
        {
            // BuildContainer is non-public and static, so it is found by reflection and invoked
            // with no target and no arguments; the using block disposes the container it returns.
            MethodInfo build = typeof(ralraRex.Evotor.Service.Program).GetMethod("BuildContainer", BindingFlags.NonPublic | BindingFlags.Static);
            using (var container = (IContainer)build.Invoke(null, null))
            {
                Assert.IsType<CASH_SESSION_BL>(container.Resolve<ICashSessionDataManager>());
                Assert.IsType<CHEQUE2_BL>(container.Resolve<IChequeDataManager>());
            }
        }

        private static string Validate(EPrepay prepay, bool forOffline, bool forOnline, long idGoods, decimal quantity)
        {
            // GetUninitializedObject makes the option without running any constructor, so only the
            // four members set below carry values and every other member keeps its default.
            var option = (InternetOrderValidateOption)FormatterServices.GetUninitializedObject(typeof(InternetOrderValidateOption));
            option.Prepay = prepay;
            option.SysOption = new INTERNET_ORDER_VALIDATE_OPTION { DisableAddNewGoods = true, DisableIncreaseQuantity = true, ForWithoutOnlinePrepayment = forOffline, ForOnlinePrepayment = forOnline };
            // The request is fixed to goods 1 with quantity 2. So idGoods 5 is a line missing from
            // the request, quantity 3 of goods 1 goes over the request, and quantity 2 matches it.
            option.Request = new List<INTERNET_ORDER_VALIDATE_REQUEST> { new INTERNET_ORDER_VALIDATE_REQUEST { ID_GOODS = 1, QUANTITY_REQUEST = 2 } };
            option.GroupsEnableAddToCheque = new List<INTERNET_ORDER_ENABLE_ADD_ITEM>();
            var cheque = new CHEQUE();
            var item = new CHEQUE_ITEM { ID_GOODS = idGoods, QUANTITY = quantity, ID_LOT_GLOBAL = Guid.NewGuid() };
            cheque.CHEQUE_ITEMS.Add(item);
            // GetType is called with throwOnError true, so a type that cannot be found fails the
            // test with an exception rather than a null.
            Type errorType = Assembly.Load("ralraRex.ARMCasherNew").GetType("ralraRex.ARMCasherNew.Validation.InternetOrderValidationError", true);
            // The error's constructor takes the option, the cheque and the cheque line in this
            // order; the test reads only its Message.
            var error = (BaseSummaryValidationError)Activator.CreateInstance(errorType, option, cheque, item);
            return error.Message;
        }

        [Fact]
        public void OrderRequestRestrictions_FollowThePrepaymentOptions()
        {
            // Offline (not prepaid on the site) orders are restricted only when the option for them is on.
            Assert.True(string.IsNullOrEmpty(Validate(EPrepay.Offline, false, true, 5, 1)));
            // An offline order with its option on refuses goods 5, which is not in the request.
            Assert.Equal("Запрет на добавление товаров, отсутствующих в заявке на заказ", Validate(EPrepay.Offline, true, false, 5, 1));
            Assert.True(string.IsNullOrEmpty(Validate(EPrepay.Online, true, false, 5, 1)));
            // Goods of the request: more than requested is refused, the requested quantity is not.
            Assert.Equal("Увеличение количества, больше чем в заявке, запрещено", Validate(EPrepay.Online, false, true, 1, 3));
            Assert.True(string.IsNullOrEmpty(Validate(EPrepay.Online, false, true, 1, 2)));
        }
    }
}
