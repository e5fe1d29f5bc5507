namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Pack / Tidy modification methods.
    /// </summary>
    /// <typeparam name="InputType">The type of the input parameter.</typeparam>
    /// <typeparam name="OutputType">The type of the output type. It may be a value type or reference type! If <c>OutputType</c>
    /// is a reference type the output value has to be changed inside the modifier!</typeparam>
    /// <param name="input">The input value.</param>
    /// <param name="output">The output value.</param>
    /// <param name="actualValue">The actual value to be modified.</param>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference",
        Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
    public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);
}
