/*
 * Looks up products and their encrypted archives in installation sets taken from a session
 * manager. One of the Initialize overloads must run first to fill the installationSets field, and
 * the lookup methods then search it by root directory, compared case-insensitively. Every public
 * method reports through out parameters: exceptions are caught and turned into a message built
 * from the exception chain instead of being thrown. If a lookup runs before a successful
 * Initialize, enumerating the null field throws, and that error ends up in the message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using torneTec.DsMint.ProductInformationProvider.Properties;
using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;

namespace torneTec.DsMint.ProductInformationProvider
{
    public class ProductInformation
    {
        private IEnumerable<IInstallationSet> installationSets;

        public void Initialize(out bool success, out string message)
        {
            success = false;
            message = string.Empty;

            try
            {
                // Builds its own session manager and calls its Initialize before the overload
                // below reads InstallationSets; an exception from either step leaves success false
                // and fills the message.
                ISessionManager sessionManager = new InstallationSetServer();
                sessionManager.Initialize();
                Initialize(sessionManager, out success, out message);
            }
            catch (Exception ex)
            {
                message = ExceptionStackToString(ex);
            }
        }

        /// <summary>
        /// Joins the message of the exception and of each inner exception, one per line, between
        /// blank lines; for example, an outer "A" wrapping "B" yields a newline, A, B, and another
        /// newline.
        /// </summary>
        private string ExceptionStackToString(Exception e)
        {
            var sb = new StringBuilder();
            var ex = e;
            sb.AppendLine();
            while (ex != null)
            {
                sb.AppendLine(ex.Message);
                ex = ex.InnerException;
            }
            sb.AppendLine();
            return sb.ToString();
        }

        public void Initialize(ISessionManager sessionManager, out bool success, out string message)
        {
            success = false;
            message = string.Empty;

            try
            {
                installationSets = sessionManager.InstallationSets;
                // Set only if reading InstallationSets did not throw.
                success = true;
            }
            catch (Exception ex)
            {
                message = ExceptionStackToString(ex);
            }
        }

        /// <summary>
        /// Returns the product names from the given root directory.
        /// </summary>
        /// <param name="rootDirectory">The root directory with the respective installations sets and products.</param>
        /// <param name="productNames">The product names of the found products.</param>
        /// <param name="message">Else an error messages is put into this string.</param>
        public void GetProducts(string rootDirectory, out string[] productNames, out string message)
        {
            productNames = new string[0];
            message = string.Empty;

            var productNamesList = new List<string>();
            try
            {
                // Only the first set whose root directory matches is used. A matching set with no
                // products still counts as found and returns an empty array, while no match sets a
                // formatted message and leaves productNames empty.
                bool found = false;
                foreach (var installationSet in installationSets)
                {
                    if (string.Equals(installationSet.RootDirectory, rootDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var product in installationSet.Products)
                        {
                            productNamesList.Add(product.UniqueName);
                        }
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    productNames = productNamesList.ToArray();
                }
                else
                {
                    message = string.Format(Resources.noInstallationSetInRootDirectoryFound, rootDirectory);
                }
            }
            catch (Exception e)
            {
                message = ExceptionStackToString(e);
            }
        }

        public void GetEncryptedArchives(string rootDirectory, string productName, out List<ProductArchive> archives, out string message)
        {
            archives = new List<ProductArchive>();
            message = string.Empty;
            try
            {
                var found = false;
                foreach (var installationSet in installationSets)
                {
                    if (string.Equals(installationSet.RootDirectory, rootDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var product in installationSet.Products)
                        {
                            if (string.Equals(product.UniqueName, productName, StringComparison.OrdinalIgnoreCase))
                            {
                                // A product with no archive list ends the search, but the set
                                // still counts as found, so archives stays empty and no message is
                                // set.
                                if (product.EncryptedArchives == null)
                                {
                                    break;
                                }
                                foreach (var encryptedArchive in product.EncryptedArchives)
                                {
                                    var archive = new ProductArchive(encryptedArchive);
                                    archives.Add(archive);
                                }
                                break;
                            }
                        }
                        // Set whenever the root directory matches, even if no product has the
                        // requested name, so an unknown product name yields an empty list and no
                        // message.
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    message = string.Format(Resources.noInstallationSetInRootDirectoryFound, rootDirectory);
                }
            }
            catch (Exception ex)
            {
                message = ExceptionStackToString(ex);
            }
        }
    }
}
