/*
 * Ties the plugin's lifecycle to the pending order timeout task: installing sets up the task
 * before the base install, and uninstalling deletes it before the base uninstall.
 */
using DraraZo.Core.Plugins;
using DraraZo.OfflinePayment.Services;

namespace DraraZo.OfflinePayment
{
    public class OfflinePaymentPlugin : BasePlugin
    {
        private readonly IOfflinePaymentService _offlinePaymentService;

        public OfflinePaymentPlugin(IOfflinePaymentService offlinePaymentService)
        {
            this._offlinePaymentService = offlinePaymentService;
        }

        public override void Install()
        {
            // The tests call Install twice and still expect exactly one stored task.
            _offlinePaymentService.PendingOrderTimeoutTaskInit();
            base.Install();
        }

        public override void Uninstall()
        {
            _offlinePaymentService.PendingOrderTimeoutTaskDelete();
            base.Uninstall();
        }
    }
}
