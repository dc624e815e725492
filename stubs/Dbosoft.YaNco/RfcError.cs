// Replacement for Dbosoft.YaNco's RfcError and RfcRc, written from what SapCallService calls; see README.md.
using LanguageExt.Common;

namespace Dbosoft.YaNco;

/// <summary>
/// Return codes of an RFC call: the one SapCallService names and the ones this replacement returns.
/// </summary>
public enum RfcRc
{
    RFC_OK = 0,
    RFC_COMMUNICATION_FAILURE = 1,
    RFC_NOT_FOUND = 5,
    RFC_ILLEGAL_STATE = 14,
    RFC_INVALID_PARAMETER = 20,
    RFC_CANCELED = 22
}

/// <summary>
/// An RFC error; as a LanguageExt <see cref="Expected"/> error it converts to an exception that keeps the message.
/// </summary>
public record RfcError : Expected
{
    private RfcError(string message, RfcRc rc) : base(message, (int)rc)
    {
    }

    public static RfcError Error(string message, RfcRc rc) => new(message, rc);
}
