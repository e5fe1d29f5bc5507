/*
 * Keeps a single process-wide registry of signal clusters, grouped first by platform name and then
 * by cluster name, and lets callers create, look up, remove and test for clusters. Every public
 * method first rejects a null or empty platform or cluster name with
 * InvalidObjectIdentifierException. Callers reach the registry through Instance, which builds it
 * on first use. Creation adds a platform entry on demand, while removal leaves an emptied platform
 * entry in place.
 */
using torneTec.SignalStream.Exceptions;
using torneTec.SignalStream.Interfaces;
using System.Collections.Generic;

namespace torneTec.SignalStream.Coordinator
{
    /// <summary>
    /// Class for management of signal-clusters
    /// The coordinator supports creation, retrievement and destruction of signal-clusters as
    /// well as querying existanceof such objects and also enumeration of Platforms with nested clusters
    /// </summary>
    public class SignalStreamCoordinator
    {
        /// <summary>
        /// Cached by GetInstance; stays null until Instance is first read.
        /// </summary>
        static SignalStreamCoordinator instance;
        /// <summary>
        /// Maps each platform name to that platform's clusters, keyed by cluster name. The field is
        /// static but is assigned in the private constructor, so it is only set once GetInstance
        /// has run.
        /// </summary>
        static Dictionary<string, Dictionary<string, SignalCluster>> clusters;

        /// <summary>
        /// Private default constructor used to avoid creating instances outside the class
        /// </summary>
        private SignalStreamCoordinator()
        {
            clusters = new Dictionary<string, Dictionary<string, SignalCluster>>();
        }

        /// <summary>
        /// The first read constructs the coordinator; every later read returns that same object.
        /// </summary>
        public static SignalStreamCoordinator Instance => GetInstance();

        public ISignalCluster CreateSignalCluster(string platformName, string clusterName)
        {
            if (IsValidObjectIdentifier(platformName) && IsValidObjectIdentifier(clusterName))
            {
                // Adds an empty platform entry if the name is new, so the first cluster of a
                // platform needs no separate platform registration.
                var platform = GetOrCreatePlatformDitionary(platformName);

                if (!platform.ContainsKey(clusterName))
                {
                    // Each cluster receives its own DefaultCookieMaker and records the platform it
                    // belongs to.
                    var newCluster = new SignalCluster(clusterName, new DefaultCookieMaker()) { PlatformContext = platformName };
                    platform.Add(clusterName, newCluster);
                    return newCluster;
                }
                else
                {
                    // Duplicates are only rejected within one platform; the same cluster name may
                    // exist under different platforms.
                    throw new SignalClusterAlreadyExistsException();
                }
            }
            else
                throw new InvalidObjectIdentifierException();
        }

        public ISignalCluster GetSignalCluster(string platformName, string clusterName)
        {
            if (IsValidObjectIdentifier(platformName) && IsValidObjectIdentifier(clusterName))
            {
                // A platform whose clusters have all been destroyed still has an entry, so a
                // lookup then ends in NoSuchSignalClusterException rather than
                // NoSuchPlatformException.
                if (clusters.ContainsKey(platformName))
                {
                    var clustersForPlatform = clusters[platformName];
                    if (clustersForPlatform.ContainsKey(clusterName))
                    {
                        return clustersForPlatform[clusterName];
                    }
                    else
                    {
                        throw new NoSuchSignalClusterException();
                    }
                }
                else
                {
                    throw new NoSuchPlatformException();
                }
            }
            else
                throw new InvalidObjectIdentifierException();
        }

        public void DestroySignalCluster(string platformName, string clusterName)
        {
            if(IsValidObjectIdentifier(platformName) && IsValidObjectIdentifier(clusterName))
            {
                if (clusters.ContainsKey(platformName))
                {
                    var clustersForPlatform = clusters[platformName];
                    if (clustersForPlatform.ContainsKey(clusterName))
                    {
                        // Only the cluster entry is removed; the platform dictionary stays, even
                        // when it becomes empty.
                        clustersForPlatform.Remove(clusterName);
                    }
                    else
                    {
                        throw new NoSuchSignalClusterException();
                    }
                }
                else
                {
                    throw new NoSuchPlatformException();
                }
            }
            else
                throw new InvalidObjectIdentifierException();
        }

        public bool ClusterExists(string platformName, string clusterName)
        {
            if (IsValidObjectIdentifier(platformName) && IsValidObjectIdentifier(clusterName))
            {
                if (clusters.ContainsKey(platformName))
                {
                    if (clusters[platformName].ContainsKey(clusterName))
                        return true;
                }
                // Unlike GetSignalCluster, an unknown platform yields false instead of an
                // exception; only invalid names throw.
                return false;
            }
            else
                throw new InvalidObjectIdentifierException();
        }

        private static SignalStreamCoordinator GetInstance()
        {
            if (instance != null)
                return instance;

            // Assigns the cache and returns the new object in one step; later calls take the early
            // return.
            return instance = new SignalStreamCoordinator();
        }

        private static bool IsValidObjectIdentifier(string identifier)
        {
            // Whitespace-only names such as " " pass, since only null and empty strings are
            // refused.
            return !string.IsNullOrEmpty(identifier);
        }

        /// <summary>
        /// Returns the existing inner dictionary for a known platform, otherwise registers and
        /// returns a new empty one.
        /// </summary>
        private Dictionary<string, SignalCluster> GetOrCreatePlatformDitionary(string platformName)
        {
            if (clusters.ContainsKey(platformName))
                return clusters[platformName];
            else
            {
                var dict = new Dictionary<string, SignalCluster>();
                clusters.Add(platformName, dict);
                return dict;
            }
        }
    }
}
