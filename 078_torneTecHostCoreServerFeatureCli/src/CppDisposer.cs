using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// A static class whcih provides methods for dealing with disposed HOST-CORE objects.
    /// </summary>
    /// <remarks>
    /// This class is intended to provide extension methods for HOST-CORE CLI-objects, which wrap proxy objects. This is useful
    /// if proxy-objects are disposed from the native HOST-CORE code just as you access it from the C# code. In this case, the 
    /// HOST-CORE wrapper is not aware of the disposed data,because it usually only provides specific methods to access the data,
    /// and does not know anything about the destruction of the object.
    /// This class is called <see cref="CppDisposer"/> because it is intended for use with HOST-CORE objects, but it is not
    /// restricted to them.
    /// </remarks>
    public static class CppDisposer
    {
        /// <summary>
        /// Forces an object to be disposed, i.e. that it calls his Dispose() method.
        /// </summary>
        /// <typeparam name="T">The type of the entity to dispose, which has implemented IDisposable.</typeparam>
        /// <param name="entity">The instance of the entity to dispose.</param>
        /// <remarks>
        /// This method assures thdat this object gets a Dispose() call, even if the entity was not disposed before.
        /// Otherwise it will quietly ignore the call.
        /// </remarks>
        public static void ForceDispose<T>(T entity) where T : IDisposable
        {
            // For a value-type T the null check is always true, and Dispose is then called on a
            // boxed copy rather than on the caller's value.
            if (entity != null)
            {
                entity.Dispose();
            }
        }
    }
}
