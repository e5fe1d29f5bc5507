using System;

using torneTec.HostCoreServer.FeatureClientWrapper.Constants;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// This struct holds informations about an application.
    /// </summary>
    public struct ApplicationInfo
    {
        private DateTime buildDate;
        private DateTime loadDate;
        private ApplicationState state;
        private string name;
        private string path;

        /// <summary>
        /// The default constructor of this struct.
        /// </summary>
        /// <param name="name">The unique name of the new application info.</param>
        /// <param name="path">The absolute file path to the model application.</param>
        /// <param name="builddate">The date of the last build which loaded this applciation.</param>
        /// <param name="loadDate">The date which the application was loaded to the platform.</param>
        /// <param name="state">The state of the new application info.</param>
        public ApplicationInfo(string name, string path, DateTime builddate, DateTime loadDate, ApplicationState state)
        {
            // All five fields must be assigned here because this is a struct constructor; a
            // default-constructed instance leaves name and path null.
            this.name = name;
            this.path = path;
            this.buildDate = builddate;
            this.loadDate = loadDate;
            this.state = state;
        }

        /// <summary>
        /// Gets or sets the absolute file path to the model application.
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        /// <summary>
        /// Gets or sets the date which the application was loaded to the platform.
        /// </summary>
        public DateTime LoadDate
        {
            get
            {
                return this.loadDate;
            }
            set
            {
                this.loadDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the date of the last build which loaded this applciation.
        /// </summary>
        public DateTime BuildDate
        {
            get
            {
                return this.buildDate;
            }
            set
            {
                this.buildDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the state of the application info.
        /// </summary>
        public ApplicationState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// The unique name of the application info.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Compares two application info structures, using their fields and values. 
        /// </summary>
        /// <param name="obj">The other application info.</param>
        /// <returns>True if this application info structure is equal to the other one, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed ApplicationInfo can match; any other type, including null, is unequal.
            if (!(obj is ApplicationInfo))
            {
                return false;
            }
            ApplicationInfo other = (ApplicationInfo)obj;
            // Name and path are dereferenced directly, so a default instance with a null name
            // throws here instead of returning false.
            return this.name.Equals(other.name) && this.path.Equals(other.path)
                && this.buildDate.Equals(other.buildDate) && this.loadDate.Equals(other.loadDate) &&
                this.state.Equals(other.state);
        }

        /// <summary>
        /// Calculates the hash code of this structure instance using this structures fields.
        /// </summary>     
        /// <returns>The hash code for this struct.</returns>
        public override int GetHashCode()
        {
            // Only name, path and build date feed the hash, a subset of the fields Equals
            // compares, so values that are equal still hash alike.
            return this.name.GetHashCode() ^
                this.path.GetHashCode() ^
                this.buildDate.GetHashCode();
        }

        /// <summary>
        /// Provides a human readable representation of this application info.
        /// </summary>
        /// <returns>A string, representing an application info.</returns>
        public override string ToString()
        {
            // The placeholders are out of order on purpose: argument 1 is the state and argument 2
            // the short-date build date, so the text reads name, date, state.
            return String.Format("Name:{0} BuildDate:{2} State:{1}", this.name, this.state.ToString(), this.buildDate.ToString("d"));
        }
    }
}
