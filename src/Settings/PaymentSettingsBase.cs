/*
 * Holds the per-store description text and timeout minutes that offline payment settings have in
 * common.
 */
namespace DraraZo.OfflinePayment.Settings
{
    public class PaymentSettingsBase
    {
        public string DescriptionText { get; set; }

        public int? AutoCancelPendingExpiredInMinutes { get; set; }
    }
}
