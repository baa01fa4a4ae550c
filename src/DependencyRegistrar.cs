/*
 * Makes OfflinePaymentService the IOfflinePaymentService implementation, with one instance per
 * request scope, so constructors such as PendingOrdersTimeOutTask's receive it by injection.
 */
using Autofac;
using DraraZo.Core.Infrastructure;
using DraraZo.Core.Infrastructure.DependencyManagement;
using DraraZo.OfflinePayment.Services;

namespace DraraZo.OfflinePayment
{
    public class DependencyRegistrar : IDependencyRegistrar
    {
        public virtual void Register(ContainerBuilder builder, ITypeFinder typeFinder, bool isActiveModule)
        {
            builder.RegisterType<OfflinePaymentService>().As<IOfflinePaymentService>().InstancePerRequest();
        }

        public int Order
        {
            get { return 1; }
        }
    }
}
