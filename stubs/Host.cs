// Stand-in for the DraraZo platform's host (not rebuilt): composes a plugin with the in-memory
// services, opens request scopes, calls routed actions and runs the enabled stored tasks.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using Autofac;
using Autofac.Core.Lifetime;
using DraraZo.Core.Infrastructure.DependencyManagement;
using DraraZo.Services;
using DraraZo.Services.Orders;
using DraraZo.Services.Tasks;

namespace DraraZo.Hosting
{
    public class Host
    {
        public readonly OrderService Orders = new OrderService();
        public readonly ScheduleTaskService Tasks = new ScheduleTaskService();
        public readonly CommonServices Services = new CommonServices();
        public readonly IContainer Container;
        private readonly Assembly _plugin;

        public Host(Assembly plugin)
        {
            _plugin = plugin;
            var builder = new ContainerBuilder();
            builder.RegisterInstance(Orders).As<IOrderService>();
            builder.RegisterType<OrderProcessingService>().As<IOrderProcessingService>();
            builder.RegisterInstance(Tasks).As<IScheduleTaskService>();
            builder.RegisterInstance(Services).As<ICommonServices>();
            builder.RegisterAssemblyTypes(plugin).AsSelf().PropertiesAutowired().InstancePerRequest();
            foreach (var type in plugin.GetTypes().Where(t => typeof(IDependencyRegistrar).IsAssignableFrom(t)))
            {
                ((IDependencyRegistrar)Activator.CreateInstance(type)).Register(builder, null, true);
            }
            Container = builder.Build();
        }

        public ILifetimeScope BeginRequest()
        {
            return Container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag);
        }

        public delegate void Route(out string actionName, out string controllerName, out RouteValueDictionary routeValues);

        /// <summary>Calls the routed action; gives its view's model.</summary>
        public object Invoke(Route route, params object[] args)
        {
            route(out var actionName, out var controllerName, out var routeValues);
            var type = _plugin.GetTypes().Single(t => t.Name == controllerName + "Controller");
            var action = type.GetMethods().Single(m => m.Name == actionName && m.GetParameters().Length == args.Length);
            using (var scope = BeginRequest())
            {
                return ((ViewResultBase)action.Invoke(scope.Resolve(type), args)).Model;
            }
        }

        public void RunTasks()
        {
            foreach (var task in Tasks.Tasks.Where(t => t.Enabled).ToList())
            {
                using (var scope = BeginRequest())
                {
                    ((ITask)scope.Resolve(Type.GetType(task.Type, true))).Execute(new TaskExecutionContext());
                }
            }
        }
    }
}
