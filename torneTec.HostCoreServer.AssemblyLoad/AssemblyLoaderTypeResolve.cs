using System;
using System.Reflection;

namespace torneTec.HostCoreServer
{
    public static partial class AssemblyLoader
    {
        [ThreadStatic]
        private static bool resolving;

        /// <summary>
        /// Type names without an assembly (e.g. in <see cref="CreateObjectEx{T}"/>) name classes of any of
        /// the program's assemblies: a name the runtime cannot resolve is looked up in the assemblies of the
        /// base directory.
        /// </summary>
        static AssemblyLoader()
        {
            AppDomain.CurrentDomain.TypeResolve += ResolveTypeFromBaseDirectory;
        }

        private static Assembly ResolveTypeFromBaseDirectory(object sender, ResolveEventArgs args)
        {
            if (resolving)
            {
                return null;
            }
            resolving = true;
            try
            {
                foreach (Type type in TypesOfBaseDirectory())
                {
                    if (type.FullName == args.Name)
                    {
                        return type.Assembly;
                    }
                }
                return null;
            }
            finally
            {
                resolving = false;
            }
        }
    }
}
