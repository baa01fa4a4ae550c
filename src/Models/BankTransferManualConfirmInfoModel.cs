using System.ComponentModel.DataAnnotations;
using DraraZo.Web.Framework;

namespace DraraZo.OfflinePayment.Models
{
    /// <summary>
    /// Carries the bank account details and a picture for an order's manual confirmation. OrderId
    /// and DescriptionText come from the base model.
    /// </summary>
    public class BankTransferManualConfirmInfoModel : ManualConfirmInfoModelBase
    {
        [SmartResourceDisplayName("Plugins.DraraZo.OfflinePayment.BankTransferManualConfirm.Fields.BankName")]
        public string BankName { get; set; }

        [SmartResourceDisplayName("Plugins.DraraZo.OfflinePayment.BankTransferManualConfirm.Fields.AccountName")]
        public string AccountName { get; set; }

        [SmartResourceDisplayName("Plugins.DraraZo.OfflinePayment.BankTransferManualConfirm.Fields.AccountNumber")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// The UIHint selects the MVC editor and display template named Picture for this id.
        /// </summary>
        [UIHint("Picture")]
        [SmartResourceDisplayName("Admin.Catalog.Products.Pictures.Fields.Picture")]
        public int PictureId { get; set; }

        /// <summary>
        /// Shares its display-name resource with PictureId, so both fields show the same label.
        /// </summary>
        [SmartResourceDisplayName("Admin.Catalog.Products.Pictures.Fields.Picture")]
        public string PictureUrl { get; set; }
    }
}
