namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    using torneTec.HostCoreServer.HWSystem.DataStorage;

    /// <summary>Hands the plugins the consistent data model node behind a frame data node.</summary>
    internal static class DataHelper
    {
        /// <summary>The consistent node of a data model node; null for any other node.</summary>
        internal static IConsistentNode Convert(INode node)
        {
            var dataModelNode = node as IDataModelNode;
            return dataModelNode != null ? dataModelNode.ConsistentNode : null;
        }
    }
}
