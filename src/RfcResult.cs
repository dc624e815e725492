/*
 * Holds the outcome of a call: a result on success, or a message and an RfcError on failure, made
 * only through Ok, Error and Exception. OnSuccess and OnFail run their action for the matching
 * case and return the same instance, so they can be chained.
 */
using System.Diagnostics.CodeAnalysis;
using Dbosoft.YaNco;

namespace SapCallService;

public class RfcResult<T>
{
    public bool Success { get; private init; }

    public string Message { get; private init; } = string.Empty;

    [MemberNotNullWhen(false, nameof(Success))]
    public RfcError? InnerError { get; private init; }
    
    [MemberNotNullWhen(true, nameof(Success))]
    public T? Result { get; private init; }

    public T OnResult(Func<string, RfcError?, T> handler)
    {
        return Success ? Result! : handler(Message, InnerError); 
    }

    public RfcResult<T> OnSuccess(Action<T> action)
    {
        if (Success) action(Result!);
        return this;
    }

    public RfcResult<T> OnFail(Action<string,RfcError?> action)
    {
        if (!Success) action(Message, InnerError);
        return this;
    }

    public static RfcResult<T> Ok(T result) => new() { Success = true, Message = "调用成功！", Result = result };
    public static RfcResult<T> Error(RfcError error) => new() { Success = false, Message = error.Message, InnerError = error };
    /// <summary>
    /// An exception is turned into an RfcError with RFC_ILLEGAL_STATE, keeping only its message.
    /// </summary>
    public static RfcResult<T> Exception(Exception ex) => new() { Success = false, Message = ex.Message, InnerError = RfcError.Error(ex.Message, RfcRc.RFC_ILLEGAL_STATE) };
}
