/*
 * Manages the schedule record for PendingOrdersTimeOutTask and releases overdue pending orders.
 * Init, Update and Delete all find the record by the same type string. Init inserts the record
 * only when it is absent, so repeated calls create no duplicate. Update and Delete do nothing
 * until the record exists. ReleasePendingOrders reads order items that are pending in both order
 * and payment status, collapses them to their orders, and times out each order whose
 * AutoCancelPendingExpired deadline has passed and which the order processing service allows to be
 * cancelled.
 */
using System;
using System.Linq;
using DraraZo.Core.Domain.Payments;
using DraraZo.Core.Domain.Orders;
using DraraZo.Services.Orders;
using DraraZo.Services.Tasks;
using DraraZo.Core.Domain.Tasks;
using DraraZo.Services.Payments;
using DraraZo.Services;

namespace DraraZo.OfflinePayment.Services
{
    public static class OfflinePaymentCore
    {
        public static string PendingOrdersTimeOutTaskType
        {
            get
            {
                // The value has the form "type name, assembly name" and names
                // PendingOrdersTimeOutTask in the DraraZo.OfflinePayment assembly. It is the key
                // under which the schedule record is stored and looked up.
                return "DraraZo.OfflinePayment.PendingOrdersTimeOutTask, " + OfflinePaymentCore.SystemName;
            }
        }

        public static string SystemName 
        {
            get
            {
                return "DraraZo.OfflinePayment";
            }
        }
    }

    public class OfflinePaymentService : IOfflinePaymentService
    {
        private readonly IOrderService _orderService;
        private readonly IOrderProcessingService _orderProcessingService;
        private readonly IScheduleTaskService _scheduleTaskService;
        private readonly ICommonServices _services;

        public OfflinePaymentService(
            IOrderService orderService,
            IOrderProcessingService orderProcessingService,
            IScheduleTaskService scheduleTaskService,
            ICommonServices services)
        {
            this._orderService = orderService;
            this._orderProcessingService = orderProcessingService;
            this._scheduleTaskService = scheduleTaskService;
            this._services = services;
        }

        public void PendingOrderTimeoutTaskDelete()
        {
            var task = _scheduleTaskService.GetTaskByType(OfflinePaymentCore.PendingOrdersTimeOutTaskType);
            if (task != null)
            {
                _scheduleTaskService.DeleteTask(task);
            }
        }

        public void PendingOrderTimeoutTaskInit()
        {
            var task = this._scheduleTaskService.GetTaskByType(OfflinePaymentCore.PendingOrdersTimeOutTaskType);
            if (task == null)
            {
                // The record starts enabled and carries the type string that the lookups in this
                // class search for.
                _scheduleTaskService.InsertTask(new ScheduleTask
                {
                    Name = "{0} Clear Pending Orders".FormatWith(OfflinePaymentCore.SystemName),
                    CronExpression = "* * * * *", // each minute
                    Type = OfflinePaymentCore.PendingOrdersTimeOutTaskType,
                    Enabled = true,
                    StopOnError = false
                });
            }
        }

        public void PendingOrderTimeoutTaskUpdate(bool enabled, int? seconds)
        {
            var task = this._scheduleTaskService.GetTaskByType(OfflinePaymentCore.PendingOrdersTimeOutTaskType);
            if (task != null)
            {
                // Only the Enabled flag changes here.
                task.Enabled = enabled;
                _scheduleTaskService.UpdateTask(task);
            }
        }

        /// <summary>
        /// A single utcNow serves both the query window and the deadline check, so every order is
        /// judged against one instant. The query has no lower bound on creation, so an order whose
        /// deadline lies days after it was created is still found; it runs up to one day ahead.
        /// </summary>
        public void ReleasePendingOrders()
        {
            var utcNow = DateTime.UtcNow;
            var orderItems = _orderService.GetAllOrderItems(
                null, 
                null, 
                null, 
                utcNow.AddDays(1), 
                OrderStatus.Pending, 
                PaymentStatus.Pending,
                null, 
                false);

            if (orderItems.Any())
            {
                // An order with several pending items appears once per item, so Distinct makes
                // each order get one timeout attempt.
                var pendingOrders = orderItems
                    .Select(o => o.Order)
                    .Distinct()
                    .Where(o => o.AutoCancelPendingExpired != null && o.AutoCancelPendingExpired <= utcNow);

                if (pendingOrders.Any())
                {
                    foreach (var order in pendingOrders)
                    {
                        // Orders that the order processing service refuses to cancel keep their
                        // pending status and are checked again on the next run.
                        if (_orderProcessingService.CanCancelOrder(order))
                        {
                            _orderProcessingService.MakeTimeout(order, true);
                        }
                    }
                }
            }
        }
    }
}
