using DraraZo.Web.Framework.Mvc;

namespace DraraZo.OfflinePayment.Models
{
    /// <summary>
    /// Holds the order id and description text shared by the manual confirmation models.
    /// </summary>
    public class ManualConfirmInfoModelBase : ModelBase
    {
        public string DescriptionText { get; set; }
        public int OrderId { get; set; }
    }
}
