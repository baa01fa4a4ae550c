using DraraZo.Core.Configuration;

namespace DraraZo.OfflinePayment.Settings
{
    /// <summary>
    /// Stores the bank transfer limits per store. It has no defaults of its own, so MaxSlots is 0
    /// and the amounts are null until set.
    /// </summary>
    public class BankTransferPaymentSettings : PaymentSettingsBase, ISettings
    {
        public int MaxSlots { get; set; }

        public decimal? MinTotalAmount { get; set; }

        public decimal? MaxTotalAmount { get; set; }
    }
}
