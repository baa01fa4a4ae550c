// Stand-in for the DraraZo platform's services (the host, not rebuilt): what the plugin calls, in
// memory. Orders and tasks are held by reference, so updates have nothing to do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Routing;
using DraraZo.Core.Configuration;
using DraraZo.Core.Domain.Orders;
using DraraZo.Core.Domain.Payments;
using DraraZo.Core.Domain.Tasks;

namespace DraraZo.Services
{
    public interface ICommonServices
    {
        SettingService Settings { get; }
    }

    public class CommonServices : ICommonServices
    {
        public SettingService Settings { get; } = new SettingService();
    }

    /// <summary>Per type and store; a store without its own gets store 0's.</summary>
    public class SettingService
    {
        private readonly Dictionary<string, object> _settings = new Dictionary<string, object>();

        public T LoadSetting<T>(int storeId) where T : ISettings, new()
        {
            object settings;
            if (_settings.TryGetValue(typeof(T) + "/" + storeId, out settings) || _settings.TryGetValue(typeof(T) + "/0", out settings))
            {
                return (T)settings;
            }
            return new T();
        }

        public void SaveSetting<T>(T settings, int storeId) where T : ISettings
        {
            _settings[typeof(T) + "/" + storeId] = settings;
        }
    }
}

namespace DraraZo.Services.Localization
{
    public interface ILocalizationService { }
}

namespace DraraZo.Services.Orders
{
    public interface IOrderService
    {
        void UpdateOrder(Order order);
        IList<OrderItem> GetAllOrderItems(int? orderId, int? customerId, DateTime? createdFromUtc, DateTime? createdToUtc,
            OrderStatus? orderStatus, PaymentStatus? paymentStatus, int? storeId, bool includeDeleted);
    }

    public interface IOrderProcessingService
    {
        bool CanCancelOrder(Order order);
        void MakeTimeout(Order order, bool notifyCustomer);
    }

    public class OrderService : IOrderService
    {
        public readonly List<OrderItem> OrderItems = new List<OrderItem>();

        public void UpdateOrder(Order order) { }

        public IList<OrderItem> GetAllOrderItems(int? orderId, int? customerId, DateTime? createdFromUtc, DateTime? createdToUtc,
            OrderStatus? orderStatus, PaymentStatus? paymentStatus, int? storeId, bool includeDeleted)
        {
            return OrderItems.Where(i => (orderId == null || i.Order.Id == orderId) && (customerId == null || i.Order.CustomerId == customerId)
                && (createdFromUtc == null || i.Order.CreatedOnUtc >= createdFromUtc) && (createdToUtc == null || i.Order.CreatedOnUtc <= createdToUtc)
                && (orderStatus == null || i.Order.OrderStatus == orderStatus) && (paymentStatus == null || i.Order.PaymentStatus == paymentStatus)
                && (storeId == null || i.Order.StoreId == storeId) && (includeDeleted || !i.Order.Deleted)).ToList();
        }
    }

    public class OrderProcessingService : IOrderProcessingService
    {
        public bool CanCancelOrder(Order order)
        {
            return order.OrderStatus != OrderStatus.Cancelled;
        }

        public void MakeTimeout(Order order, bool notifyCustomer)
        {
            if (!CanCancelOrder(order))
            {
                throw new InvalidOperationException("Cannot cancel order " + order.Id);
            }
            order.OrderStatus = OrderStatus.Cancelled;
        }
    }
}

namespace DraraZo.Services.Payments
{
    public class PostProcessPaymentRequest
    {
        public Order Order { get; set; }
    }

    public abstract class PaymentMethodBase
    {
        public virtual bool SupportManualConfirm { get { return false; } }

        public virtual void PostProcessPayment(PostProcessPaymentRequest postProcessPaymentRequest) { }

        public abstract void GetPaymentInfoRoute(out string actionName, out string controllerName, out RouteValueDictionary routeValues);
    }
}

namespace DraraZo.Services.Tasks
{
    public class TaskExecutionContext { }

    public interface ITask
    {
        void Execute(TaskExecutionContext ctx);
    }

    public interface IScheduleTaskService
    {
        ScheduleTask GetTaskByType(string type);
        void InsertTask(ScheduleTask task);
        void UpdateTask(ScheduleTask task);
        void DeleteTask(ScheduleTask task);
    }

    public class ScheduleTaskService : IScheduleTaskService
    {
        public readonly List<ScheduleTask> Tasks = new List<ScheduleTask>();

        public ScheduleTask GetTaskByType(string type) { return Tasks.FirstOrDefault(t => t.Type == type); }

        public void InsertTask(ScheduleTask task) { Tasks.Add(task); }

        public void UpdateTask(ScheduleTask task) { }

        public void DeleteTask(ScheduleTask task) { Tasks.Remove(task); }
    }
}
