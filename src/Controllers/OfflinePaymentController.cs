/*
 * Serves the bank transfer configuration and payment info views for one store. The GET action
 * copies the store's saved settings into the form model. The POST action replaces those settings
 * with a new object built from the posted model, saves it under the store and switches the pending
 * order timeout task on or off. It then reuses the GET action, so the view shows what was stored.
 */
using System.Web.Mvc;
using DraraZo.OfflinePayment.Models;
using DraraZo.OfflinePayment.Services;
using DraraZo.OfflinePayment.Settings;
using DraraZo.Services;

namespace DraraZo.OfflinePayment.Controllers
{
    public class OfflinePaymentController : Controller
    {
        private readonly ICommonServices _services;
        private readonly IOfflinePaymentService _offlinePaymentService;

        public OfflinePaymentController(ICommonServices services, IOfflinePaymentService offlinePaymentService)
        {
            this._services = services;
            this._offlinePaymentService = offlinePaymentService;
        }

        [HttpGet]
        public ActionResult BankTransferConfigure(int storeId)
        {
            var settings = _services.Settings.LoadSetting<BankTransferPaymentSettings>(storeId);
            return View(new BankTransferConfigurationModel
            {
                DescriptionText = settings.DescriptionText,
                AutoCancelPendingExpiredInMinutes = settings.AutoCancelPendingExpiredInMinutes,
                MaxSlots = settings.MaxSlots,
                MinTotalAmount = settings.MinTotalAmount,
                MaxTotalAmount = settings.MaxTotalAmount
            });
        }

        [HttpPost]
        public ActionResult BankTransferConfigure(BankTransferConfigurationModel model, int storeId)
        {
            // A new object is saved rather than the loaded one, so any setting that is not copied
            // from the model here goes back to its default.
            var settings = new BankTransferPaymentSettings
            {
                DescriptionText = model.DescriptionText,
                AutoCancelPendingExpiredInMinutes = model.AutoCancelPendingExpiredInMinutes,
                MaxSlots = model.MaxSlots,
                MinTotalAmount = model.MinTotalAmount,
                MaxTotalAmount = model.MaxTotalAmount
            };
            _services.Settings.SaveSetting(settings, storeId);
            // Only a positive minute count enables the task: a null count compares false and 0 is
            // not above zero, so both disable it.
            _offlinePaymentService.PendingOrderTimeoutTaskUpdate(model.AutoCancelPendingExpiredInMinutes > 0, null);

            return BankTransferConfigure(storeId);
        }

        public ActionResult BankTransferPaymentInfo(int storeId)
        {
            var settings = _services.Settings.LoadSetting<BankTransferPaymentSettings>(storeId);
            return PartialView(new BankTransferPaymentInfoModel { DescriptionText = settings.DescriptionText });
        }
    }
}
