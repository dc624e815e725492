/*
 * Checks that PingAsync is true only when the host is registered and answers within the timeout,
 * and false before Initialize. Each case uses a factory of its own.
 */
using SapCallService;
using SapStandIn;

namespace SapCallService.Tests;

public class PingTests
{
    private class PingFactory : SapRfcFactory<PingFactory>
    {
    }

    private class NeverInitializedFactory : SapRfcFactory<NeverInitializedFactory>
    {
    }

    /// <summary>
    /// A zero timeout gives false even for the registered ping.test.
    /// </summary>
    [Theory]
    [InlineData("ping.test", 5000, true)]
    [InlineData("unknown.test", 5000, false)]
    [InlineData("ping.test", 0, false)]
    public async Task Ping_is_true_only_for_a_reachable_system_within_the_timeout(string host, int timeoutMs, bool expected)
    {
        SapSystem.Register("ping.test", Path.Combine(AppContext.BaseDirectory, "data", "ping.json"));
        PingFactory.Instance.Initialize(new SapConnectionBuilder().WithClientInfo("test", host, "100"));

        Assert.Equal(expected, await PingFactory.Instance.PingAsync(timeoutMs));
    }

    [Fact]
    public async Task Ping_before_Initialize_is_false()
    {
        Assert.False(await NeverInitializedFactory.Instance.PingAsync());
    }
}
