/*
 * Carries the store's configured description into the payment info partial view.
 */
using DraraZo.Web.Framework.Mvc;

namespace DraraZo.OfflinePayment.Models
{
    public class PaymentInfoModelBase : ModelBase
    {
        public string DescriptionText { get; set; }
    }
}
