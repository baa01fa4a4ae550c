/*
 * Checks the bank transfer plugin end to end against the in-memory host. The tests cover
 * installing and uninstalling the timeout task, request-scoped resolution, per-store configuration
 * and its effect on the task, the payment info text, deadline stamping after payment and the
 * scheduled cancellation of expired orders. The constructor installs the plugin on a fresh host.
 * xUnit builds a new class instance for each test, so no task, setting or order carries over
 * between tests.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using DraraZo.Core.Domain.Orders;
using DraraZo.Core.Domain.Payments;
using DraraZo.Hosting;
using DraraZo.OfflinePayment.Models;
using DraraZo.OfflinePayment.Services;
using DraraZo.Services.Payments;
using Xunit;

namespace DraraZo.OfflinePayment.Tests
{
    public class JobTests
    {
        private readonly Host _host = new Host(typeof(BankTransferProvider).Assembly);
        private readonly BankTransferProvider _provider;
        private readonly OfflinePaymentPlugin _plugin;

        public JobTests()
        {
            var request = _host.BeginRequest();
            _provider = request.Resolve<BankTransferProvider>();
            _plugin = request.Resolve<OfflinePaymentPlugin>();
            _plugin.Install();
        }

        /// <summary>
        /// Orders built here have Id 0, store 0 and status Pending. The task can see them because
        /// they go straight into the list the order service queries.
        /// </summary>
        private Order AddOrder(DateTime createdOnUtc, DateTime? deadline, PaymentStatus status = PaymentStatus.Pending)
        {
            var order = new Order { CreatedOnUtc = createdOnUtc, AutoCancelPendingExpired = deadline, PaymentStatus = status };
            _host.Orders.OrderItems.Add(new OrderItem { Order = order });
            return order;
        }

        /// <summary>
        /// Two arguments select the POST overload, which saves the model for the store and updates
        /// the task; the returned model is not used.
        /// </summary>
        private void Configure(int storeId, int? minutes, string description = null)
        {
            var model = new BankTransferConfigurationModel { AutoCancelPendingExpiredInMinutes = minutes, DescriptionText = description };
            _host.Invoke(_provider.GetConfigurationRoute, model, storeId);
        }

        [Fact]
        public void InstallStoresOneEnabledTaskAndUninstallDeletesIt()
        {
            // The constructor has already installed once, so this second Install must not add a
            // second task.
            _plugin.Install();
            var task = Assert.Single(_host.Tasks.Tasks);
            Assert.True(task.Enabled);
            Assert.Equal("* * * * *", task.CronExpression);
            _plugin.Uninstall();
            Assert.Empty(_host.Tasks.Tasks);
        }

        [Fact]
        public void ServiceResolvesOnlyInsideRequestScope()
        {
            Assert.IsType<OfflinePaymentService>(_host.BeginRequest().Resolve<IOfflinePaymentService>());
            // Autofac throws when a per-request registration is resolved from the root container,
            // since no scope tagged as a request exists there.
            Assert.Throws<DependencyResolutionException>(() => _host.Container.Resolve<IOfflinePaymentService>());
        }

        [Fact]
        public void ConfigureSavesForItsStoreAndTogglesTheTask()
        {
            Configure(1, 30, "Pay to account 42");
            // A single argument picks the GET overload, which reads back what was stored.
            var shown = (BankTransferConfigurationModel)_host.Invoke(_provider.GetConfigurationRoute, 1);
            Assert.Equal(30, shown.AutoCancelPendingExpiredInMinutes);
            Assert.Equal("Pay to account 42", shown.DescriptionText);
            // Store 2 has no settings of its own and none are saved for store 0, so a fresh
            // settings object with null minutes comes back.
            Assert.Null(((BankTransferConfigurationModel)_host.Invoke(_provider.GetConfigurationRoute, 2)).AutoCancelPendingExpiredInMinutes);
            Assert.True(_host.Tasks.Tasks.Single().Enabled);
            // Zero fails the controller's greater-than-zero test, so the task is switched off.
            Configure(1, 0);
            Assert.False(_host.Tasks.Tasks.Single().Enabled);
        }

        [Fact]
        public void PaymentInfoShowsTheStoresDescription()
        {
            Configure(3, null, "Transfer within two days");
            Assert.Equal("Transfer within two days", ((BankTransferPaymentInfoModel)_host.Invoke(_provider.GetPaymentInfoRoute, 3)).DescriptionText);
        }

        [Fact]
        public void PostProcessPaymentStampsTheDeadlineFromTheOrdersStore()
        {
            // Store 1 gets 30 minutes, store 2 gets zero and store 3 nothing, so only the store 1
            // order may receive a deadline.
            Configure(1, 30);
            Configure(2, 0);
            var orders = new[] { 1, 2, 3 }.Select(storeId => new Order { StoreId = storeId }).ToArray();
            var before = DateTime.UtcNow;
            foreach (var order in orders)
            {
                _provider.PostProcessPayment(new PostProcessPaymentRequest { Order = order });
            }
            // The bounds are taken before and after the calls so that they bracket whatever clock
            // reading the deadline uses, for example now plus 30 minutes.
            Assert.InRange(orders[0].AutoCancelPendingExpired.Value, before.AddMinutes(30), DateTime.UtcNow.AddMinutes(30));
            Assert.Null(orders[1].AutoCancelPendingExpired);
            Assert.Null(orders[2].AutoCancelPendingExpired);
        }

        [Fact]
        public void SchedulerTimesOutOnlyExpiredPendingOrders()
        {
            var now = DateTime.UtcNow;
            var expired = new[] { AddOrder(now.AddHours(-1), now.AddMinutes(-1)), AddOrder(now.AddDays(-3), now.AddMinutes(-1)) };
            // A second item for the first expired order makes that order come back twice from the
            // order query, so the run also has to handle a duplicate.
            _host.Orders.OrderItems.Add(new OrderItem { Order = expired[0] });
            // The paid order's deadline is already reached when the task runs, so only its payment
            // status can keep it pending.
            var kept = new[] { AddOrder(now, now.AddMinutes(30)), AddOrder(now, null), AddOrder(now, now, PaymentStatus.Paid) };
            _host.RunTasks();
            Assert.All(expired, o => Assert.Equal(OrderStatus.Cancelled, o.OrderStatus));
            Assert.All(kept, o => Assert.Equal(OrderStatus.Pending, o.OrderStatus));
        }
    }
}
