using System.Runtime.InteropServices;

namespace torneTec.Common.PythonInterpreter
{
    /// <summary>The python interpreter service: runs a script file with its arguments.</summary>
    [Guid("3C1A9E27-5D44-4B8E-A1F3-2E6D7B9C0F31")]
    public interface IPythonScriptExecutionProvider
    {
        void Execute(string scriptPath, string arguments, string workingDirectory);
    }
}
