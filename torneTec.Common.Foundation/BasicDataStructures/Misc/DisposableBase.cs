using System;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>Base of objects that release what they hold in an overridable Dispose.</summary>
    public abstract class DisposableBase : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
