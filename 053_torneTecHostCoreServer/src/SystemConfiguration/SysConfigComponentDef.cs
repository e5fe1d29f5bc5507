namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Stores the description of a component that is to be added to a <see cref="SystemConfiguration"/> instance.
    /// </summary>
    internal class SysConfigComponentDef
    {
        /// <summary>
        /// Creates an instance of <see cref="SysConfigComponentDef"/>
        /// </summary>
        /// <param name="componentType">The type of the components.</param>
        /// <param name="typeToLoad">Assembly qualified name of the class that implements the component.</param>
        internal SysConfigComponentDef(ComponentType componentType, string typeToLoad)
        {
            // Values are stored as given and never validated.
            this.componentType = componentType;
            this.typeToLoad = typeToLoad;
        }

        /// <summary>
        /// The type of the component.
        /// </summary>
        internal ComponentType ComponentType
        {
            get
            {
                return componentType;
            }
        }

        /// <summary>
        /// Assembly qualified name needed to instantiate the component identified by <see cref="ComponentType"/>
        /// </summary>
        internal string TypeToLoad
        {
            get
            {
                return typeToLoad;
            }
        }

        private readonly ComponentType componentType;
        private readonly string typeToLoad;
    }
}
