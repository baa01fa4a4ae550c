/*
 * Sets an auto-cancel deadline on bank transfer orders. After payment it loads the bank transfer
 * settings for the order's store; if the minutes value is positive, it stamps the order with a
 * deadline and saves it before the base post-processing runs.
 * OfflinePaymentService.ReleasePendingOrders later reads that deadline.
 */
using System;
using System.Web.Routing;
using DraraZo.Core.Plugins;
using DraraZo.OfflinePayment.Settings;
using DraraZo.Services.Localization;
using DraraZo.Services.Orders;
using DraraZo.Services.Payments;

namespace DraraZo.OfflinePayment
{
    [SystemName("Payments.BankTransfer")]
    [FriendlyName("Bank Transfer")]
    [DisplayOrder(1)]
    public class BankTransferProvider : OfflinePaymentProviderBase<BankTransferPaymentSettings>, IConfigurable
    {
        private readonly IOrderService _orderService;

        public BankTransferProvider(IOrderService orderService)
        {
            this._orderService = orderService;
        }

        /// <summary>
        /// Supplies the prefix that the base class requests through this override.
        /// </summary>
        protected override string GetActionPrefix()
        {
            return "BankTransfer";
        }

        public override bool SupportManualConfirm
        {
            get
            {
                return true;
            }
        }

        public override void PostProcessPayment(PostProcessPaymentRequest postProcessPaymentRequest)
        {
            var settings = this.CommonServices.Settings.LoadSetting<BankTransferPaymentSettings>(postProcessPaymentRequest.Order.StoreId);

            // A null or zero value leaves AutoCancelPendingExpired as it was. Without a deadline,
            // the release query skips the order.
            if (settings.AutoCancelPendingExpiredInMinutes.HasValue && settings.AutoCancelPendingExpiredInMinutes.Value > 0)
            {
                // For example, a value of 30 gives a deadline 30 minutes after this call, in UTC,
                // which is the clock ReleasePendingOrders compares against.
                postProcessPaymentRequest.Order.AutoCancelPendingExpired = DateTime.UtcNow.AddMinutes(settings.AutoCancelPendingExpiredInMinutes.Value);
                _orderService.UpdateOrder(postProcessPaymentRequest.Order);
            }

            base.PostProcessPayment(postProcessPaymentRequest);
        }
    }
}
