namespace torneTec.Common.Foundation.BasicDataStructures.LevelledForest
{
    /// <summary>
    /// A property levelled forest whose branches with equal values reconverge: a value stands once
    /// per level, whatever its parent.
    /// </summary>
    public class PropertyLevelledForestReconverge<K, V> : PropertyLevelledForest<K, V>
    {
    }
}
