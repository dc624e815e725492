// Replacement for Dbosoft.YaNco's functional input and output extensions, written from what SapCallService calls;
// see README.md.
using System.Globalization;
using LanguageExt;

namespace Dbosoft.YaNco;

/// <summary>
/// Sets fields, structures and tables on a function or structure; a Left passes through untouched.
/// </summary>
public static class FunctionalFunctionsExtensions
{
    public static Either<RfcError, TContainer> SetField<TContainer, T>(this Either<RfcError, TContainer> self,
        string name, T value) where TContainer : IDataContainer
        => self.Map(container =>
        {
            ((DataContainer)(object)container).Values[name] = value switch
            {
                null => string.Empty,
                DateTime date => date.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString() ?? string.Empty
            };
            return container;
        });

    public static Either<RfcError, TContainer> SetStructure<TContainer>(this Either<RfcError, TContainer> self,
        string name, Func<Either<RfcError, IStructure>, Either<RfcError, IStructure>> map)
        where TContainer : IDataContainer
        => self.Bind(container => map(NewStructure()).Map(structure =>
        {
            ((DataContainer)(object)container).Values[name] = structure;
            return container;
        }));

    public static Either<RfcError, TContainer> SetTable<TContainer, TInput>(this Either<RfcError, TContainer> self,
        string name, IEnumerable<TInput> inputList, Func<Either<RfcError, IStructure>, TInput, Either<RfcError, IStructure>> map)
        where TContainer : IDataContainer
        => self.Bind(container => inputList
            .Select(input => map(NewStructure(), input))
            .Sequence()
            .Map(rows =>
            {
                ((DataContainer)(object)container).Values[name] = new Table(rows.ToList());
                return container;
            }));

    private static Either<RfcError, IStructure> NewStructure() => Prelude.Right<RfcError, IStructure>(new DataContainer());
}

/// <summary>
/// Reads fields, structures and tables; a name the container does not hold gives a Left.
/// </summary>
public static class FunctionalDataContainerExtensions
{
    public static Either<RfcError, T> GetField<T>(this IDataContainer self, string name)
        => Get<string>(self, name, "field")
            .Map(text => (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture));

    public static Either<RfcError, ITable> GetTable(this IDataContainer self, string name)
        => Get<ITable>(self, name, "table");

    public static Either<RfcError, IStructure> GetStructure(this IDataContainer self, string name)
        => Get<IStructure>(self, name, "structure");

    private static Either<RfcError, T> Get<T>(IDataContainer self, string name, string kind)
        => ((DataContainer)self).Values.TryGetValue(name, out var value) && value is T typed
            ? Prelude.Right<RfcError, T>(typed)
            : Prelude.Left<RfcError, T>(RfcError.Error($"{kind} {name} not found", RfcRc.RFC_INVALID_PARAMETER));
}
