/*
 * Starts the core management and checks its version string, that it is its own root object, and
 * how its component list grows. Creating a type that is not a component, or one that cannot be
 * found, leaves the count unchanged, while the assembly loader component is created and then found
 * under "AssemblyLoader". That component hands out a new COM-facing loader on each call, which
 * creates objects from a type name and an assembly name and throws for unknown types.
 */
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part012Tests
    {
        [Fact]
        public void CoreStartsWithVersionAndCreatesRegisteredComponents()
        {
            ICoreManagement core = new CoreManagement();
            Assert.Equal("torneTec Core Version 4.0 Build 0", core.Version.String);
            Assert.Same(core, core.RootObject);
            IComponentsManagement management = (IComponentsManagement)core.Components;
            int before = core.Components.Count;
            // Neither creation adds a component, so the count stays as before.
            management.Create("System.Object");
            management.Create("No.Such.Type, NoSuchAssembly");
            Assert.Equal(before, core.Components.Count);

            management.Create("torneTec.HostCoreServer.AssemblyLoaderCoreComponent, torneTec.Hcs.AssemblyLoaderCoreComponent");
            var loaderComponent = (IAssemblyLoaderCoreComponent)core.Components.Item("AssemblyLoader");
            sbyte canShutdown;
            management.FinalRequestShutdown(out canShutdown);
            // With only these components, shutdown is allowed (1).
            Assert.Equal(1, canShutdown);

            // the COM-facing assembly loader creates objects by type and assembly name
            IComAssemblyLoader loader = loaderComponent.CreateAssemblyLoader();
            Assert.NotSame(loader, loaderComponent.CreateAssemblyLoader());
            object created = loader.CreateObject("torneTec.HostCoreServer.CoreManagement", "torneTec.Hcs.CoreManagement");
            Assert.IsAssignableFrom<ICoreManagement>(created);
            Assert.ThrowsAny<System.Exception>(() => loader.CreateObject("No.Such.Type", "torneTec.Hcs.CoreManagement"));
        }
    }
}
