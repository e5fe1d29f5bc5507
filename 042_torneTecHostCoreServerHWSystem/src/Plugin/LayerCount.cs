/*
 * Keeps one counter of outstanding update requests per layer, with layers numbered from 1 and
 * stored at index layer - 1. Every layer starts at 1, so each needs an update on its first check.
 * IncrementLayer adds a request, DecrementLayer removes one without going below zero, and
 * LayerNeedsUpdate is true while the count is non-zero.
 */
using torneTec.HostCoreServer.HWSystem.Log;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    internal class LayerCount
    {
        private int[] layerCount;
        private readonly ILogger logger = LoggerFactory.GetLogger(typeof(LayerCount));

        internal LayerCount(int maxLayers)
        {
            layerCount = new int[maxLayers];
            for (var i = 0; i < layerCount.Length; i++)
            {
                layerCount[i] = 1;
            }
        }

        /// <summary>
        /// Layer must lie in 1..maxLayers; any other value falls outside the array and throws.
        /// </summary>
        internal void DecrementLayer(uint layer)
        {
            if (layerCount[layer-1] != 0)
            {
                layerCount[layer - 1]--;
                Logger.Debug($"Decrement Layer {layer} to {layerCount[layer - 1]}");
            }
        }

        internal void IncrementLayer(uint layer)
        {
            layerCount[layer-1]++;
            Logger.Debug($"Increment Layer {layer} to {layerCount[layer - 1]}");
        }

        internal bool LayerNeedsUpdate(uint layer)
        {
            return layerCount[layer-1] != 0;
        }

        private ILogger Logger => logger;
    }
}
