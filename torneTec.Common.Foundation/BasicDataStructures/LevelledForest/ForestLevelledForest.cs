using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.LevelledForest
{
    /// <summary>A forest seen as a levelled forest: the level of a node is its depth in the forest.</summary>
    public class ForestLevelledForest<T> : ILevelledForest<T>
    {
        public ForestLevelledForest(IForest<T> forest)
        {
            Forest = forest;
        }

        public IForest<T> Forest { get; private set; }
    }
}
