// Stand-in for the DraraZo platform's core and web types (the host, not rebuilt): only what the plugin calls.
using System;
using System.ComponentModel;
using Autofac;
using DraraZo.Core.Domain.Payments;

namespace DraraZo
{
    public static class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}

namespace DraraZo.Core.Plugins
{
    public class SystemNameAttribute : Attribute { public SystemNameAttribute(string name) { } }

    public class FriendlyNameAttribute : Attribute { public FriendlyNameAttribute(string name) { } }

    public class DisplayOrderAttribute : Attribute { public DisplayOrderAttribute(int order) { } }

    public interface IConfigurable
    {
        void GetConfigurationRoute(out string actionName, out string controllerName, out System.Web.Routing.RouteValueDictionary routeValues);
    }

    public abstract class BasePlugin
    {
        public virtual void Install() { }
        public virtual void Uninstall() { }
    }
}

namespace DraraZo.Core.Configuration
{
    public interface ISettings { }
}

namespace DraraZo.Core.Infrastructure
{
    public interface ITypeFinder { }
}

namespace DraraZo.Core.Infrastructure.DependencyManagement
{
    public interface IDependencyRegistrar
    {
        void Register(ContainerBuilder builder, ITypeFinder typeFinder, bool isActiveModule);
        int Order { get; }
    }
}

namespace DraraZo.Core.Domain.Payments
{
    public enum PaymentStatus { Pending, Paid }
}

namespace DraraZo.Core.Domain.Orders
{
    public enum OrderStatus { Pending, Cancelled }

    public class Order
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public int CustomerId { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
        public DateTime? AutoCancelPendingExpired { get; set; }
    }

    public class OrderItem
    {
        public Order Order { get; set; }
    }
}

namespace DraraZo.Core.Domain.Tasks
{
    public class ScheduleTask
    {
        public string Name { get; set; }
        public string CronExpression { get; set; }
        public string Type { get; set; }
        public bool Enabled { get; set; }
        public bool StopOnError { get; set; }
    }
}

namespace DraraZo.Web.Framework
{
    public class SmartResourceDisplayNameAttribute : DisplayNameAttribute
    {
        public SmartResourceDisplayNameAttribute(string resourceKey) : base(resourceKey) { }
    }
}

namespace DraraZo.Web.Framework.Mvc
{
    public class ModelBase { }
}
