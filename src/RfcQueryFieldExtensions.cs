/*
 * Fills one row of a SAP range structure with SIGN, OPTION, the low value and, when set, the high
 * value. Each step goes through the Either, so an error from an earlier step is passed on
 * untouched.
 */
using Dbosoft.YaNco;
using LanguageExt;
using LanguageExt.Common;

namespace SapCallService;

public static class RfcQueryFieldExtensions
{
    public static Either<RfcError, IStructure> ApplyRange<T>(
        this Either<RfcError, IStructure> map,
        RfcQueryField<T> value,
        string lowField,
        string highField)
    {
        return map
            .SetField("SIGN", value.Signal)
            .SetField("OPTION", value.Option)
            .SetField(lowField, value.LowValue)
            .MapIf(!EqualityComparer<T?>.Default.Equals(value.HighValue, default), row => row.SetField(highField, value.HighValue));
    }
 
    public static Either<RfcError, IStructure> ApplyRange<TInput, TOutput>(
        this Either<RfcError, IStructure> map,
        RfcQueryField<TInput> value,
        string lowField,
        string highField,
        Func<TInput, TOutput> convert)
    { 
        return map
            .SetField("SIGN", value.Signal)
            .SetField("OPTION", value.Option)
            .SetField(lowField, convert(value.LowValue!))
            .MapIf(!EqualityComparer<TInput?>.Default.Equals(value.HighValue, default), row => row.SetField(highField, convert(value.HighValue!)));
    }

    private static Either<RfcError, IStructure> MapIf(
        this Either<RfcError, IStructure> map,
        bool condition,
        Func<Either<RfcError, IStructure>, Either<RfcError, IStructure>> action)
    {
        return condition ? action(map) : map;
    }
}
