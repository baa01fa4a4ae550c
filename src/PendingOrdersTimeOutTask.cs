using DraraZo.OfflinePayment.Services;
using DraraZo.Services.Tasks;

namespace DraraZo.OfflinePayment
{
    /// <summary>
    /// A scheduled job that hands each run to IOfflinePaymentService.ReleasePendingOrders. Its
    /// record is found by OfflinePaymentCore.PendingOrdersTimeOutTaskType.
    /// </summary>
    public class PendingOrdersTimeOutTask : ITask
    {
        private readonly IOfflinePaymentService _service;

        public PendingOrdersTimeOutTask(IOfflinePaymentService service)
        {
            _service = service;
        }

        public void Execute(TaskExecutionContext ctx)
        {
            _service.ReleasePendingOrders();
        }
    }
}
