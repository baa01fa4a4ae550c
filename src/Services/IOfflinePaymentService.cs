namespace DraraZo.OfflinePayment.Services
{
    /// <summary>
    /// Every task method looks the task up by the same type name, so all of them act on one
    /// scheduled task.
    /// </summary>
    public interface IOfflinePaymentService
    {
        /// <summary>
        /// Releases all pending orders that have been left uncompleted by buyers
        /// </summary>
        void ReleasePendingOrders();

        /// <summary>
        /// Initializes the task that releases pending orders
        /// </summary>
        void PendingOrderTimeoutTaskInit();

        /// <summary>
        /// Deletes the task that releases pending orders
        /// </summary>
        void PendingOrderTimeoutTaskDelete();

        /// <summary>
        /// Updates the generic task that releases pending orders
        /// </summary>
        /// <param name="enabled">Enables or disables the task</param>
        void PendingOrderTimeoutTaskUpdate(bool enabled, int? seconds);
    }
}
