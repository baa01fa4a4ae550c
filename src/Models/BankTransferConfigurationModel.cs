using DraraZo.Web.Framework;
using DraraZo.Web.Framework.Mvc;

namespace DraraZo.OfflinePayment.Models
{
    /// <summary>
    /// Holds the bank transfer configuration fields. These mirror the three fields of
    /// BankTransferPaymentSettings.
    /// </summary>
    public class BankTransferConfigurationModel : ConfigurationModelBase
    {
        /// <summary>
        /// New models start at 99 slots and a minimum of 10000, with no maximum.
        /// </summary>
        public BankTransferConfigurationModel()
        {
            this.MaxSlots = 99;
            this.MinTotalAmount = 10000;
        }

        [SmartResourceDisplayName("Plugins.Payments.Manual.Fields.MaxSlots")]
        public int MaxSlots { get; set; }

        /// <summary>
        /// Null here means no value is set.
        /// </summary>
        [SmartResourceDisplayName("Plugins.Payments.Manual.Fields.MinTotalAmount")]
        public decimal? MinTotalAmount { get; set; }

        [SmartResourceDisplayName("Plugins.Payments.Manual.Fields.MaxTotalAmount")]
        public decimal? MaxTotalAmount { get; set; }
    }
}
