// Replacement for Dbosoft.YaNco's connection and context types, written from what SapCallService calls; the
// connection goes to the in-process SAP stand-in (SapSystem.cs). See README.md.
using LanguageExt;

namespace Dbosoft.YaNco;

public interface IConnection
{
    EitherAsync<RfcError, IFunction> CreateFunction(string name);

    EitherAsync<RfcError, Unit> InvokeFunction(IFunction function, CancellationToken cancellationToken = default);
}

public interface IRfcContext : IDisposable
{
    EitherAsync<RfcError, TResult> CallFunction<TInput, TResult>(string functionName,
        Func<Either<RfcError, IFunction>, Either<RfcError, TInput>> input,
        Func<Either<RfcError, IFunction>, Either<RfcError, TResult>> output,
        CancellationToken cancellationToken = default);
}

/// <summary>
/// Connects, creates the function, fills its input, invokes it and reads its output; the first error ends the call.
/// </summary>
public class RfcContext(Func<EitherAsync<RfcError, IConnection>> connectionBuilder) : IRfcContext
{
    public EitherAsync<RfcError, TResult> CallFunction<TInput, TResult>(string functionName,
        Func<Either<RfcError, IFunction>, Either<RfcError, TInput>> input,
        Func<Either<RfcError, IFunction>, Either<RfcError, TResult>> output,
        CancellationToken cancellationToken = default)
        => from connection in connectionBuilder()
           from function in connection.CreateFunction(functionName)
           from _ in input(Prelude.Right<RfcError, IFunction>(function)).ToAsync()
           from __ in connection.InvokeFunction(function, cancellationToken)
           from result in output(Prelude.Right<RfcError, IFunction>(function)).ToAsync()
           select result;

    /// <summary>
    /// Each call connects anew, so the context holds nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}

/// <summary>
/// Turns connection settings (ashost, sysnr, client, user, passwd, ...) into a connection factory.
/// </summary>
public class ConnectionBuilder(IDictionary<string, string> settings)
{
    public Func<EitherAsync<RfcError, IConnection>> Build() => () => SapStandIn.SapSystem.Connect(settings);
}
