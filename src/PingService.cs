/*
 * Checks that a factory can reach SAP by calling RFC_PING within a timeout, returning true only
 * when the call yields a result.
 */
using Dbosoft.YaNco;

namespace SapCallService;

public static class PingService
{
    /// <summary>
    /// 验证当前SAP集成服务的配置可用，可检验是否能ping通
    /// </summary>
    /// <param name="factory"></param>
    /// <param name="timeoutMs">超时时间限制</param>
    /// <returns></returns>
    public static async Task<bool> PingAsync(this ISapRfcFactory factory, int timeoutMs = 5000)
    {
        // Any exception thrown here, such as one from reading Context, ends in false.
        try
        {
            using var cts = new CancellationTokenSource(timeoutMs);
            using var context = factory.Context;
            var result = await context.CallFunction("RFC_PING", f => f,
                f => f.MapToObject<PingResult>(), cts.Token);
            return result.IsRight;
        }
        catch
        {
            return false;
        }
    }

    private class PingResult
    {
    }
}
