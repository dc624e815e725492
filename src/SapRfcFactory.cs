/*
 * Gives each derived factory type one lazily created shared instance. Initialize must run before
 * Context, which otherwise throws; each Context read creates a new RfcContext over the stored
 * connection function, for the caller to dispose.
 */
using Dbosoft.YaNco;
using LanguageExt;

namespace SapCallService;

public abstract class SapRfcFactory<T> : ISapRfcFactory where T : SapRfcFactory<T>, new()
{
    public static T Instance => InternalInstance.Value;
    
    public RfcContext  Context
    {
        get
        {
            if (_builder == null)
            {
                throw new InvalidOperationException("上下文配置未初始化！");
            }
            return new RfcContext(_builder);
        }
    }

    private Func<EitherAsync<RfcError, IConnection>>? _builder;


    public bool IsInitialized => _builder != null;

    public void Initialize(SapConnectionBuilder builder)
    {
        _builder = builder.GetBuilder().Build();
    }

    private static readonly Lazy<T> InternalInstance = new(() => new T());
}
