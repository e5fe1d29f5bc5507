using System.Resources;

namespace torneTec.Common.ManagedResources
{
    /// <summary>Texts shared by the components (Resource.resx).</summary>
    public static class Resource
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("torneTec.Common.ManagedResources.Resource", typeof(Resource).Assembly);

        /// <summary>The text of the error raised when an automation object is no longer connected.</summary>
        public static string Invalidobject
        {
            get { return resourceManager.GetString("Invalidobject"); }
        }
    }
}
