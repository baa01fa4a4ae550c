using DraraZo.Web.Framework.Mvc;

namespace DraraZo.OfflinePayment.Models
{
    /// <summary>
    /// Adds nothing to PaymentInfoModelBase.
    /// </summary>
    public class BankTransferPaymentInfoModel : PaymentInfoModelBase
    {
    }
}
