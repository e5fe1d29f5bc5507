/*
 * Goes through every interface in the automation assembly that carries
 * InterfaceDeclarationAttribute and looks up the generated interface it names in the same
 * assembly. For each one found, the test checks that the COM interface type matches the
 * declaration, and that every generated member whose MethodOriginAttribute points back at the
 * source interface exists there by name.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation;
using Xunit;

namespace Security.Tests
{
    public class Part079Tests
    {
        [Fact]
        public void GeneratedInterfacesMatchTheirInterfaceDeclarations()
        {
            Assembly assembly = typeof(IPmPlatformManagement).Assembly;
            int checkedMembers = 0;
            foreach (var source in assembly.GetTypes().Where(t => t.IsInterface))
            {
                var declaration = source.GetCustomAttribute<InterfaceDeclarationAttribute>();
                var generated = declaration == null ? null
                    : assembly.GetType(declaration.InterfaceNamespace + "." + declaration.InterfaceName);
                // Declarations whose generated type is not in this assembly are skipped, not
                // failed.
                if (generated == null)
                    continue;
                Assert.Equal(declaration.InterfaceType, generated.GetCustomAttribute<InterfaceTypeAttribute>().Value);
                foreach (var member in generated.GetMembers())
                {
                    var origin = member.GetCustomAttribute<MethodOriginAttribute>();
                    if (origin != null && origin.OriginType == source)
                    {
                        // The match is by member name only, so signatures are not compared. The
                        // second argument names the failing member.
                        Assert.True(source.GetMember(member.Name).Length > 0, generated.Name + "." + member.Name);
                        checkedMembers++;
                    }
                }
            }
            // This keeps the test from passing when no member was checked at all.
            Assert.True(checkedMembers > 0);
        }
    }
}
