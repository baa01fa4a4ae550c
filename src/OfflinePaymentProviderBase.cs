/*
 * Builds the controller routes shared by the offline payment providers. Each subclass names an
 * action prefix, and the configuration and payment info routes append Configure or PaymentInfo to
 * it on the OfflinePayment controller. Neither route carries values, so the store id reaches the
 * action from the caller.
 */
using System.Web.Routing;
using DraraZo.Core.Configuration;
using DraraZo.OfflinePayment.Settings;
using DraraZo.Services;
using DraraZo.Services.Payments;

namespace DraraZo.OfflinePayment
{
    /// <summary>Routes to OfflinePaymentController: "BankTransfer" gives BankTransferConfigure.</summary>
    public abstract class OfflinePaymentProviderBase<TSetting> : PaymentMethodBase
        where TSetting : PaymentSettingsBase, ISettings, new()
    {
        /// <summary>
        /// Public and settable so that the container can fill it by property injection; it stays
        /// null on an instance built by hand.
        /// </summary>
        public ICommonServices CommonServices { get; set; }

        protected abstract string GetActionPrefix();

        public void GetConfigurationRoute(out string actionName, out string controllerName, out RouteValueDictionary routeValues)
        {
            actionName = GetActionPrefix() + "Configure";
            controllerName = "OfflinePayment";
            routeValues = new RouteValueDictionary();
        }

        public override void GetPaymentInfoRoute(out string actionName, out string controllerName, out RouteValueDictionary routeValues)
        {
            actionName = GetActionPrefix() + "PaymentInfo";
            controllerName = "OfflinePayment";
            routeValues = new RouteValueDictionary();
        }
    }
}
