// A caller of SapCallService, run against the stand-in SAP system of stubs/ registered for host localhost.
using SapCallService;
using SapCallService.Services.HangZhou;
using SapCallService.Services.ShangHai;
using SapStandIn;

SapSystem.Register("localhost", Path.Combine(AppContext.BaseDirectory, "example-sap-data.json"));

var factory = ExampleSapFactory.Instance;
// The arguments are name, host, client and system number. The host has to match the registered
// name, or every call fails as unreachable.
factory.Initialize(new SapConnectionBuilder().WithClientInfo("example", "localhost", "100", "00"));

// PingAsync gives a bool rather than a result, so an unreachable system just prints False.
Console.WriteLine($"Ping: {await factory.PingAsync()}");

(await factory.Hz_CustomerAsync("12345"))
    .OnSuccess(customers => customers.ForEach(customer =>
        Console.WriteLine($"Customer {customer.KUNNR}: {customer.NAME1}, {customer.ORT01}")))
    .OnFail((message, _) => Console.WriteLine($"Customers failed: {message}"));

(await factory.Hz_ReadMsegInventoryAsync(new HzReadMsegInput { MovementTypes = ["311"] }, "W2RD"))
    .OnSuccess(output => output.Items.ForEach(item =>
        Console.WriteLine($"Document {item.MaterialDocumentNumber}/{item.MaterialDocumentItem}: {item.MaterialNumber} " +
                          $"batch {item.BatchNumber}, {item.SourceStorageLocation} -> {item.TargetStorageLocation}")))
    .OnFail((message, _) => Console.WriteLine($"Material documents failed: {message}"));

(await factory.Sh_DeliverOrderAsync(new ShDeliverOrderInput
    {
        Plant = "1100", StartDate = new DateTime(2026, 12, 1), EndDate = new DateTime(2026, 12, 14)
    }))
    .OnSuccess(deliveries => deliveries.ForEach(delivery =>
        Console.WriteLine($"Delivery {delivery.VBELN}/{delivery.POSNR}: {delivery.MATNR} {delivery.LFIMG} {delivery.VRKME}")))
    .OnFail((message, _) => Console.WriteLine($"Deliveries failed: {message}"));

/// <summary>
/// An empty subclass is enough to give the example a factory type of its own, with its own
/// Instance.
/// </summary>
internal class ExampleSapFactory : SapRfcFactory<ExampleSapFactory>
{
}
