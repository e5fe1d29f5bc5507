namespace torneTec.Common.Foundation.BasicDataStructures.SignalChain
{
    /// <summary>The direction a pin of a signal chain points to; a signal chain maps its pins to one.</summary>
    public interface IPinDirection
    {
    }
}
