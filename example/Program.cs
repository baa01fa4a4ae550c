/*
 * Runs the bank transfer plugin once through the in-memory host and prints each stage: install,
 * saving a 30 minute timeout for store 1, reading the payment info text, three orders and one task
 * run, then uninstall. After each lifecycle step it lists the stored tasks with their enabled
 * flag.
 */
using System;
using System.Linq;
using Autofac;
using DraraZo.Core.Domain.Orders;
using DraraZo.Hosting;
using DraraZo.OfflinePayment;
using DraraZo.OfflinePayment.Models;
using DraraZo.Services.Payments;

public static class Program
{
    public static void Main()
    {
        var host = new Host(typeof(BankTransferProvider).Assembly);
        var request = host.BeginRequest();
        var provider = request.Resolve<BankTransferProvider>();
        // DefaultIfEmpty makes the line read "none" when no task is stored, as after Uninstall.
        Action<string> printTasks = step => Console.WriteLine(step + "; tasks: " + string.Join(", ", host.Tasks.Tasks.Select(t => t.Name + ", enabled " + t.Enabled).DefaultIfEmpty("none")));
        request.Resolve<OfflinePaymentPlugin>().Install();
        printTasks("Installed");

        var form = new BankTransferConfigurationModel { AutoCancelPendingExpiredInMinutes = 30, DescriptionText = "Transfer to account 42." };
        // Form and store id are two arguments, which selects the POST action; what comes back is
        // the GET action's model, read again from the saved settings.
        var saved = (BankTransferConfigurationModel)host.Invoke(provider.GetConfigurationRoute, form, 1);
        printTasks("Saved store 1: cancel after " + saved.AutoCancelPendingExpiredInMinutes + " minutes");
        var info = (BankTransferPaymentInfoModel)host.Invoke(provider.GetPaymentInfoRoute, 1);
        Console.WriteLine("Payment info: " + info.DescriptionText);

        var now = DateTime.UtcNow;
        var orders = new[] { now.AddHours(-2), now, now }.Select((created, i) => new Order { Id = i + 1, StoreId = 1, CreatedOnUtc = created }).ToArray();
        // Order 1 was created two hours ago and its deadline is set an hour back by hand, so it
        // has already expired when the task runs; orders 2 and 3 get theirs from
        // PostProcessPayment.
        orders[0].AutoCancelPendingExpired = now.AddHours(-1);
        foreach (var order in orders)
        {
            host.Orders.OrderItems.Add(new OrderItem { Order = order });
            if (order.Id > 1)
            {
                provider.PostProcessPayment(new PostProcessPaymentRequest { Order = order });
            }
        }

        host.RunTasks();
        foreach (var order in orders)
        {
            Console.WriteLine("Order {0} after the task: {1}, deadline {2:u}", order.Id, order.OrderStatus, order.AutoCancelPendingExpired);
        }
        request.Resolve<OfflinePaymentPlugin>().Uninstall();
        printTasks("Uninstalled");
    }
}
