/*
 * Holds the two fields that the configuration form and the settings share, each labelled through a
 * resource key.
 */
using DraraZo.Web.Framework;
using DraraZo.Web.Framework.Mvc;

namespace DraraZo.OfflinePayment.Models
{
    public class ConfigurationModelBase : ModelBase
    {
        [SmartResourceDisplayName("Plugins.DraraZo.OfflinePayment.Fields.DescriptionText")]
        public string DescriptionText { get; set; }

        /// <summary>
        /// Null and zero both leave the timeout task disabled on save, since the controller enables
        /// it only above zero.
        /// </summary>
        [SmartResourceDisplayName("Plugins.DraraZo.OfflinePayment.Fields.AutoCancelPendingExpiredInMinutes")]
        public int? AutoCancelPendingExpiredInMinutes { get; set; }
    }
}
