/*
 * Turns a help command into concrete help targets written back onto the command: product and
 * version, help desk type, language, release, help location, domain and destination, and then
 * either CHM jump data or Cobrili helpset identifiers. ResolveCommand is the only public entry
 * point and runs the private steps in a fixed order. Those steps pass results to each other mostly
 * through the command's properties and error flags, and HasErrors makes later steps skip their
 * work. The two retry fields carry state from ResolveProductAndVersion back to ResolveCommand and
 * are reset at the start of every call. Each step logs its own exceptions instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper;
using torneTec.Common.Help.HelpAbsLayerHelper.Enums;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;
using System.Globalization;
using System.IO;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    /// <summary>
    /// Resolves one ICommand at a time. CurrentHelpDeskMapping and the retry flags are instance
    /// state that each ResolveCommand call overwrites.
    /// </summary>
    public class HelpMappingResolver : IHelpMappingResolver
    {
        /// <summary>
        /// Suffix appended to a CHM HelpFilePath when the matched jump mapping has Merge set.
        /// </summary>
        private const string ChmMergeSwitch = ">$global_merged_context";
        /// <summary>
        /// Release assigned to the command when the reader has no release allocation for a
        /// mapping's key.
        /// </summary>
        private const string DefaultRelease = "RLS2018-B";
        /// <summary>
        /// Language value assigned for English, and for every unsupported language as a fallback.
        /// ResolveCobriliShellExecute compares against it to pick the "en" subfolder.
        /// </summary>
        private const string LanguageValueEnglish = "en-us";
        private const string LanguageValueJapanease = "ja-jp";

        /// <summary>
        /// Set by ResolveProductAndVersion when a pass over the mappings ends without a match and
        /// no retry has been done yet. ResolveCommand reads it to decide on a second pass.
        /// </summary>
        private bool shouldRetryResolving;
        /// <summary>
        /// Set just before the second pass, so that this pass logs a final failure instead of
        /// asking for another retry.
        /// </summary>
        private bool retryAlreadyPerformed;

        public HelpMappingResolver(ILogger logger, IHelpMappingReader helpMappingReader)
        {
            Logger = logger;
            this.HelpMappingReader = helpMappingReader;
        }

        private ILogger Logger { get; }

        /// <summary>
        /// Mappings selected for the current command. They are replaced on every ResolveCommand
        /// call and used only for the first resolution pass.
        /// </summary>
        private IDictionary<string, HelpDeskMapping> CurrentHelpDeskMapping { get; set; }

        private IHelpMappingReader HelpMappingReader { get; }

        /// <summary>
        /// Order matters: product and version first (this sets help desk type, release, help
        /// location and language), then the command type decides between media collection handling
        /// and destination plus jump mapping resolution. The error flags are only logged here, so
        /// every later step must check them itself.
        /// </summary>
        public void ResolveCommand(ICommand command)
        {
            shouldRetryResolving = false;
            retryAlreadyPerformed = false;

            if (command == null)
            {
                Logger.Log("The command is null.", MessageType.Error);
                return;
            }

            // Starts as valid. Later steps only set IsValid to false, except that
            // ResolveProductAndVersion sets it back to true when it accepts a CHM or HTML version.
            command.IsValid = true;

            CurrentHelpDeskMapping =
                HelpMappingReader.SelectHelpMappings(command);

            if (CurrentHelpDeskMapping == null)
            {
                Logger.Log("The help mappings are null.", MessageType.Error);
                command.IsValid = false;
                return;
            }

            // First pass, over only the mappings selected for this command.
            var matchingVersion = ResolveProductAndVersion(CurrentHelpDeskMapping, command);

            if (command.ErrorProductVersionNotUnique)
            {
                Logger.Log("Product version is not unique.", MessageType.Warning);
            }

            // A non-unique product version returns null on purpose, so it is excluded from the
            // retry. Example: if the product is missing from every selected mapping, the first
            // pass sets shouldRetryResolving, and this second pass searches all of the reader's
            // HelpMappings.
            if (!command.ErrorProductVersionNotUnique && matchingVersion == null && shouldRetryResolving && !retryAlreadyPerformed)
            {
                retryAlreadyPerformed = true;
                matchingVersion = ResolveProductAndVersion(HelpMappingReader.HelpMappings, command);
            }

            // This flag is set when the product is missing from a mapping and cleared when it is
            // found in one. It therefore reflects the last mapping that was checked.
            if (command.ErrorProductFound)
            {
                Logger.Log("Unable to resolve product.", MessageType.Warning);
            }

            if (command.ErrorVersionNotFound)
            {
                Logger.Log("Unable to resolve version.", MessageType.Warning);
            }

            // Unknown commands stop after product and version resolution. No destination or domain
            // is resolved for them.
            if (command.CommandType == CommandType.Unknown)
            {
                Logger.Log($"Command type is {CommandType.Unknown}. Skipped resolving.", MessageType.Info);
                return;
            }

            // Media collections are looked up by command.Domain as given. The default-domain logic
            // in TryResolveDefaultDomain runs only through ResolveDestination, which this branch
            // never reaches.
            if (command.CommandType == CommandType.OpenMediaCollection)
            {
                DetermineMediaCollectionEntry(matchingVersion, command);
                return;
            }

            // Returns null when the command already has errors, when no domain or destination is
            // found, or when the help desk type is Online.
            var destination = ResolveDestination(matchingVersion, command);

            if (command.ErrorDomainNotFound)
            {
                Logger.Log("Unable to resolve domain.", MessageType.Warning);
            }

            // The Cobrili steps depend on each other's order. The jump mapping step sets HelpsetId
            // and ExternalId, the command step builds a query from them and may overwrite them,
            // and the metadata step reads the resulting HelpsetId. Online and other types get no
            // further resolution.
            switch (command.InternalHelpDeskType)
            {
                case InternalHelpDeskType.Chm:
                    ResolveChmJumpMapping(destination, command);
                    break;
                case InternalHelpDeskType.Cobrili:
                    ResolveCobriliJumpMapping(destination, command);
                    ResolveCobriliCommand(destination, command);
                    ResolveCustomHelpsetMetaData(command);
                    break;
            }

            if (command.ErrorSoftwareIdNotFound)
            {
                Logger.Log("Unable to resolve software id.", MessageType.Warning);
            }
        }

        /// <summary>
        /// Works in two phases. It first derives a default help desk type from all mappings, then
        /// walks the mappings in dictionary order and returns the first version that matches the
        /// command's product, major and minor numbers and has a CHM or HTML desk type. Release and
        /// HelpLocation are rewritten for each mapping visited, so after a failed pass they hold
        /// the last mapping's values. An exception skips the retry request and returns null.
        /// </summary>
        private Version ResolveProductAndVersion(IDictionary<string, HelpDeskMapping> helpDeskMappings, ICommand command)
        {
            try
            {
                var defaultTypeFound = false;

                // The default is Chm unless any version in any mapping is HTML. The breaks below
                // stop all three loops at the first HTML version found.
                command.InternalHelpDeskType = InternalHelpDeskType.Chm;

                foreach (var item in helpDeskMappings)
                {
                    if (defaultTypeFound)
                    {
                        break;
                    }

                    foreach (var product in item.Value.Products.Product)
                    {
                        if (defaultTypeFound)
                        {
                            break;
                        }

                        foreach (var version in product.Versions.Version)
                        {
                            if (version.HelpDeskType != HelpDeskTypeType.HTML)
                            {
                                continue;
                            }

                            command.InternalHelpDeskType = InternalHelpDeskType.Cobrili;
                            Logger.Log($"Default HelpDesk Type: {command.InternalHelpDeskType}", MessageType.Info);
                            defaultTypeFound = true;
                            break;
                        }
                    }
                }

                foreach (var mapping in helpDeskMappings)
                {
                    // Each mapping key gets its own release. For example, a key with no allocation
                    // yields DefaultRelease and a warning, even if an earlier mapping's key had
                    // one.
                    if (HelpMappingReader.HelpMappingReleaseAllocation.ContainsKey(mapping.Key))
                    {
                        command.Release = HelpMappingReader.HelpMappingReleaseAllocation[mapping.Key];
                    }
                    else
                    {
                        command.Release = DefaultRelease;
                        Logger.Log($"Unable to resolve release. Using default = {DefaultRelease}",
                            MessageType.Warning);
                    }

                    command.HelpLocation = HelpMappingReader.ReadPathToHelpLocation(mapping);

                    // The uniqueness check depends only on the command and the reader's
                    // ReleaseSpreadProducts, not on the current mapping, so it gives the same
                    // answer on every iteration. The installation-wide check runs only when the
                    // mappings list the product version more than once.
                    if (!IsCurrentProductWithVersionUniqueInHelpDeskMappings(command))
                    {
                        try
                        {
                            // int.Parse throws on non-numeric versions such as "2a". The catch
                            // below logs this and lets the search continue as if the version were
                            // unique.
                            if (!PathHelper.IsProductWithVersionUniqueAccrossInstallations(Logger,
                                command.ProductUniqueId, int.Parse(command.ProductVersionMajor),
                                int.Parse(command.ProductVersionMinor)))
                            {
                                // Returning here leaves shouldRetryResolving unset, and
                                // ResolveCommand also tests this flag to skip the retry.
                                command.ErrorProductVersionNotUnique = true;
                                return null;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Unable to determine if product with version is unique accross installations: " +
                                       ex, MessageType.Warning);
                        }
                    }

                    // Products are matched by exact, case-sensitive name. Only the first product
                    // with that name is considered.
                    var product = mapping.Value.Products.Product
                        .FirstOrDefault(p => p.Name == command.ProductUniqueId);

                    if (product == null)
                    {
                        command.ErrorProductFound = true;
                        Logger.Log(command.ProductUniqueId + " is not in " + command.Release + " help mapping",
                            MessageType.Info);
                        continue;
                    }

                    command.ErrorProductFound = false;

                    // Version numbers are formatted invariantly and compared as strings. Example:
                    // Major 21 and Minor 0 match "21" and "0", but not "21" and "00".
                    var version = product.Versions.Version.FirstOrDefault(v =>
                        v.Major.ToString(CultureInfo.InvariantCulture) == command.ProductVersionMajor &&
                        v.Minor.ToString(CultureInfo.InvariantCulture) == command.ProductVersionMinor);

                    if (version == null)
                    {
                        command.ErrorVersionNotFound = true;

                        Logger.Log(
                            product.Name + " " + command.ProductVersionMajor + "." + command.ProductVersionMinor +
                            " is not in " + command.Release + " help mapping", MessageType.Info);

                        continue;
                    }

                    command.ErrorVersionNotFound = false;
                    Logger.Log($"{product.Name} {version.Major}.{version.Minor} " + "is in " + command.Release +
                            " help mapping",
                        MessageType.Info);

                    // An Online version, or any other desk type, is rejected: the command becomes
                    // invalid and the search moves on. A later mapping can still match and make
                    // the command valid again.
                    var helpdeskTypeValid = false;

                    switch (version.HelpDeskType)
                    {
                        case HelpDeskTypeType.CHM:
                            helpdeskTypeValid = true;
                            command.IsValid = true;
                            command.InternalHelpDeskType = InternalHelpDeskType.Chm;
                            break;
                        case HelpDeskTypeType.HTML:
                            helpdeskTypeValid = true;
                            command.IsValid = true;
                            command.InternalHelpDeskType = InternalHelpDeskType.Cobrili;
                            break;
                        case HelpDeskTypeType.Online:
                            command.InternalHelpDeskType = InternalHelpDeskType.Online;
                            break;
                    }

                    if (helpdeskTypeValid)
                    {
                        Logger.Log($"HelpDesk Type: {command.InternalHelpDeskType}", MessageType.Info);
                    }
                    else
                    {
                        Logger.Log($"Invalid HelpDesk Type = {command.InternalHelpDeskType}", MessageType.Error);
                        command.IsValid = false;
                        continue;
                    }

                    // Only ENG and JPN map to their own language value. KOR, GER and CHN log a
                    // warning and, like any other value, fall back to English.
                    switch (version.Language)
                    {
                        case LanguageType.ENG:
                            command.Language = LanguageValueEnglish;
                            break;

                        case LanguageType.JPN:
                            command.Language = LanguageValueJapanease;
                            break;

                        case LanguageType.KOR:
                            Logger.Log("Invalid language = 'KOR'", MessageType.Warning);
                            command.Language = LanguageValueEnglish;
                            break;

                        case LanguageType.GER:
                            Logger.Log("Invalid language = 'GER'", MessageType.Warning);
                            command.Language = LanguageValueEnglish;
                            break;

                        case LanguageType.CHN:
                            Logger.Log("Invalid language = 'CHN'", MessageType.Warning);
                            command.Language = LanguageValueEnglish;
                            break;
                        default:
                            command.Language = LanguageValueEnglish;
                            break;
                    }

                    Logger.Log("Language: " + command.Language, MessageType.Info);

                    return version;
                }

                // Reached when no mapping produced an accepted version, including when the
                // dictionary is empty.
                if (!retryAlreadyPerformed)
                {
                    Logger.Log("Retrying all mappings.", MessageType.Warning);
                    shouldRetryResolving = true;
                }
                else
                {
                    Logger.Log("Unable to find product and version in any mapping.", MessageType.Warning);
                }
            }

            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }

            return null;
        }

        /// <summary>
        /// Counts ReleaseSpreadProducts entries whose name, major and minor all equal the command's
        /// values, and stops at the second hit. Example: two entries named "X" with version 3.1
        /// give false. Zero or one entry gives true.
        /// </summary>
        private bool IsCurrentProductWithVersionUniqueInHelpDeskMappings(ICommand command)
        {
            var foundNumberOfProductsWithVersion = 0;

            foreach (var entry in HelpMappingReader.ReleaseSpreadProducts)
            {
                if (command.ProductUniqueId != entry.Name)
                {
                    continue;
                }

                if (command.ProductVersionMajor != entry.MajorVersion.ToString())
                {
                    continue;
                }

                if (command.ProductVersionMinor != entry.MinorVersion.ToString())
                {
                    continue;
                }

                foundNumberOfProductsWithVersion++;

                if (foundNumberOfProductsWithVersion > 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps the chosen destination onto command fields according to the help desk type. Any
        /// failure in resolving the destination is reported as ErrorDomainNotFound, including an
        /// exception caught inside ResolveDestinationGivenDomain.
        /// </summary>
        private Destination ResolveDestination(Version version, ICommand command)
        {
            try
            {
                if (command.HasErrors())
                {
                    return null;
                }

                var destination = ResolveDestinationGivenDomain(version, command);

                if (destination == null)
                {
                    command.ErrorDomainNotFound = true;
                    return null;
                }

                switch (command.InternalHelpDeskType)
                {
                    case InternalHelpDeskType.Chm:
                        // Path.Combine joins the location and the relative path. Example:
                        // "C:\Help" and "Docs\a.chm" give "C:\Help\Docs\a.chm". If AbsPath is
                        // rooted, the help location is dropped.
                        command.HelpFilePath = Path.Combine(command.HelpLocation, destination.AbsPath);
                        command.HelpFileName = destination.FileName;
                        Logger.Log("HelpFilePath: " + command.HelpFilePath, MessageType.Info);
                        Logger.Log("HelpFileName: " + command.HelpFileName, MessageType.Info);
                        break;

                    case InternalHelpDeskType.Cobrili:
                        // For Cobrili, the destination's FileName serves as the helpset id instead
                        // of a file path.
                        command.HelpsetId = destination.FileName;
                        Logger.Log("HelpsetId: " + command.HelpsetId, MessageType.Info);
                        break;

                    case InternalHelpDeskType.Online:
                        Logger.Log($"Invalid HelpDesk Type: {command.InternalHelpDeskType}", MessageType.Error);
                        command.IsValid = false;
                        return null;

                    default:
                        Logger.Log($"Invalid HelpDesk Type: {command.InternalHelpDeskType}", MessageType.Error);
                        command.IsValid = false;
                        return null;
                }

                return destination;
            }

            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }

            return null;
        }

        /// <summary>
        /// Several destinations may share a domain. With none in the command's domain, the result
        /// is null. With exactly one, that one is used. With several, a context id selects the
        /// first destination whose jump mappings contain that SoftwareID. Example: if two
        /// destinations are in domain "Main" and context "42" appears only in the second, the
        /// second is returned.
        /// </summary>
        private Destination ResolveDestinationGivenDomain(Version version, ICommand command)
        {
            Destination destination = null;

            try
            {
                if (!TryResolveDefaultDomain(version, command))
                {
                    return null;
                }

                //// Possible to have multiple destinations with the same domain.
                //// Get destination depending on SoftwareId if there is any.

                var destinationsWithSameDomain = version.Destinations?.Destination
                    ?.Where(d => d.Domain == command.Domain)
                    .ToList();

                if (destinationsWithSameDomain == null)
                {
                    return null;
                }

                if (destinationsWithSameDomain.Count == 1)
                {
                    destination = destinationsWithSameDomain[0];
                }

                else if (destinationsWithSameDomain.Count > 1)
                {
                    if (!command.HasContextId())
                    {
                        destination = destinationsWithSameDomain[0];
                    }
                    else
                    {
                        destination = destinationsWithSameDomain
                            .FirstOrDefault(d => d.JumpMappings.JumpMapping
                                .Any(j => j.SoftwareID == command.Context));

                        // If no destination with the same domain knows the context, the first is
                        // still used, but the missing software id is flagged.
                        if (destination == null)
                        {
                            command.ErrorSoftwareIdNotFound = true;
                            destination = destinationsWithSameDomain[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }

            return destination;
        }

        /// <summary>
        /// Fills in a domain only when the command has none. A domain shared by more than one
        /// destination wins over the first destination's domain. Example: the domains A, B, B give
        /// "B". GroupBy keeps first-appearance order, so among several shared domains the earliest
        /// one wins.
        /// </summary>
        private bool TryResolveDefaultDomain(Version version, ICommand command)
        {
            if (!command.HasDomain())
            {
                Logger.Log("Domain is empty.", MessageType.Info);

                // Get multi domain.
                command.Domain = version.Destinations?.Destination
                    .GroupBy(domain => domain.Domain)
                    .Where(domainsWithSameName => domainsWithSameName.Count() > 1)
                    .Select(domainsWithSameName => domainsWithSameName.Key)
                    .FirstOrDefault();

                if (command.HasDomain())
                {
                    Logger.Log("Using the multi-domain " + command.Domain + " as default domain.", MessageType.Info);
                }
                else
                {
                    // Get domain.
                    command.Domain = version.Destinations?.Destination?.FirstOrDefault()?.Domain;

                    if (command.HasDomain())
                    {
                        Logger.Log("Using the domain " + command.Domain + " as default domain.", MessageType.Info);
                    }
                    else
                    {
                        Logger.Log("No default domain fond.", MessageType.Error);
                        command.ErrorDomainNotFound = true;
                    }
                }
            }

            // Returns whether a domain is now present, whether it was given or just defaulted.
            return command.HasDomain();
        }

        /// <summary>
        /// Uses the first media element whose Domain equals command.Domain. The element type is
        /// compared exactly, so only these two types set anything. Any other element leaves the
        /// command unchanged.
        /// </summary>
        private void DetermineMediaCollectionEntry(Version version, ICommand command)
        {
            try
            {
                var element = version.MediaCollection.FirstOrDefault(m => m.Domain.Equals(command.Domain));

                if (element == null)
                {
                    Logger.Log("Unable to get matching MediaCollection element.", MessageType.Error);
                    return;
                }

                if (element.GetType() == typeof(MediaElementShellExecute))
                {
                    var mediaElement = element as MediaElementShellExecute;

                    if (mediaElement == null)
                    {
                        Logger.Log("Unable to get ShellExecute element.", MessageType.Warning);
                        return;
                    }

                    command.Verb = mediaElement.Verb;
                    command.Show = mediaElement.Show;
                    // For a shell-execute element, the path is relative to the HelpLocation set
                    // during product resolution.
                    command.HelpFilePath = Path.Combine(command.HelpLocation, mediaElement.AbsPath);

                    // Cobrili is missing some documents in the package. Use the installed files instead.
                    if (command.InternalHelpDeskType == InternalHelpDeskType.Cobrili)
                    {
                        // InternalHelpDeskType here is whatever ResolveProductAndVersion last
                        // assigned.
                        this.ResolveCobriliShellExecute(command);
                    }
                }

                else if (element.GetType() == typeof(MediaElementOpenInternet))
                {
                    var mediaElement = element as MediaElementOpenInternet;

                    if (mediaElement == null)
                    {
                        Logger.Log("Unable to get OpenInternet element.", MessageType.Warning);
                        return;
                    }

                    command.Url = mediaElement.Url;
                    command.Verb = string.Empty;

                    // For an internet element, HelpFilePath carries the URL as well, and Verb is
                    // cleared so that no previous shell verb remains.
                    command.HelpFilePath = mediaElement.Url;
                }
            }

            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }

        /// <summary>
        /// Rebuilds HelpFilePath under the parent folder of the common desktop: a fixed storage
        /// subfolder, then the release, then "en" or "ja" for the two known languages, then the
        /// file name of the current HelpFilePath. Example: release "RLS2018-B", language "ja-jp"
        /// and a path ending in "Manual.pdf" give ...\RLS2018-B\ja\Manual.pdf. When that file or
        /// folder is missing, HelpFilePath becomes empty.
        /// </summary>
        private void ResolveCobriliShellExecute(ICommand command)
        {
            try
            {
                //// "C:\Users\Public\Jaldevia\Cobrili\HelpSetStorage\dSPACEPDF\HTML-2022-B\en"
                var desktopDirInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory));
                // If the desktop folder has no parent, this stays empty and the combined path
                // becomes relative to the working directory.
                var publicFolderPath = string.Empty;
                if (desktopDirInfo.Parent != null)
                {
                    publicFolderPath = desktopDirInfo.Parent.FullName;
                }

                var path = Path.Combine(publicFolderPath, @"Jaldevia\Cobrili\HelpSetStorage\dSPACEPDF\",
                    command.Release);

                if (command.Language == LanguageValueEnglish)
                {
                    path = Path.Combine(path, "en");
                }
                else if (command.Language == LanguageValueJapanease)
                {
                    path = Path.Combine(path, "ja");
                }

                var filename = Path.GetFileName(command.HelpFilePath) ?? string.Empty;

                path = Path.Combine(path, filename);

                if (File.Exists(path) || Directory.Exists(path))
                {
                    Logger.Log("Path is: " + path, MessageType.Info);
                    command.HelpFilePath = path;
                }
                else
                {
                    Logger.Log("Path does not exists at: " + path, MessageType.Warning);
                    command.HelpFilePath = string.Empty;
                }
            }

            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }

        /// <summary>
        /// Needs both a clean command and a context id. A context that no jump mapping knows only
        /// sets ErrorSoftwareIdNotFound and leaves HelpFilePath without the merge suffix.
        /// </summary>
        private void ResolveChmJumpMapping(Destination destination, ICommand command)
        {
            try
            {
                if (command.HasErrors())
                {
                    return;
                }

                if (!command.HasContextId())
                {
                    Logger.Log("Context id is empty.", MessageType.Info);
                    return;
                }

                Logger.Log("Context id: " + command.Context, MessageType.Info);

                var jumpMapping = destination.JumpMappings?.JumpMapping
                    ?.FirstOrDefault(j => j.SoftwareID == command.Context);

                if (jumpMapping == null)
                {
                    command.ErrorSoftwareIdNotFound = true;
                    return;
                }

                command.OpenMerged = destination.JumpMappings.JumpMapping.All(j => j.Merge);
                command.OpenMerged = jumpMapping.Merge;

                // The matched jump mapping's own Merge flag decides whether ChmMergeSwitch is
                // appended to the file path that ResolveDestination built.
                if (command.OpenMerged)
                {
                    Logger.Log("Opening merged.", MessageType.Info);
                    command.HelpFilePath = command.HelpFilePath = command.HelpFilePath + ChmMergeSwitch;
                }
                else
                {
                    Logger.Log("Opening unmerged.", MessageType.Info);
                    command.HelpFilePath = command.HelpFilePath;
                }

                // The doc id and topic title are set only when a jump mapping matched. Earlier
                // returns leave them as they were.
                command.HelpDocId = jumpMapping.DocID;
                command.HelpTopicTitle = jumpMapping.TopicTitle;
                Logger.Log("HelpFilePath: " + command.HelpFilePath, MessageType.Info);
                Logger.Log("HelpDocId: " + command.HelpDocId, MessageType.Info);
                Logger.Log("HelpTopicTitle: " + command.HelpTopicTitle, MessageType.Info);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }

        /// <summary>
        /// Unlike the CHM path, an empty context defaults to "0" and is written back onto the
        /// command. The lookup then finds a jump mapping whose SoftwareID is "0", or flags the
        /// software id as not found.
        /// </summary>
        private void ResolveCobriliJumpMapping(Destination destination, ICommand command)
        {
            try
            {
                if (command.HasErrors())
                {
                    return;
                }

                if (!command.HasContextId())
                {
                    Logger.Log("Context Id is empty. Using default: 0", MessageType.Info);
                    command.Context = "0";
                }

                Logger.Log("Context id: " + command.Context, MessageType.Info);

                var jumpMapping = destination?.JumpMappings?.JumpMapping
                    ?.FirstOrDefault(j => j.SoftwareID == command.Context);

                if (jumpMapping == null)
                {
                    command.ErrorSoftwareIdNotFound = true;
                    return;
                }

                // This repeats the helpset id that ResolveDestination set, and the jump mapping's
                // DocID becomes the ExternalId that ResolveCobriliCommand appends to its query.
                command.HelpsetId = destination.FileName;
                command.ExternalId = jumpMapping.DocID;
                command.HelpTopicTitle = jumpMapping.TopicTitle;

                Logger.Log("HelpsetId: " + command.HelpsetId, MessageType.Info);
                Logger.Log("ExternalId: " + command.ExternalId, MessageType.Info);
                Logger.Log("HelpTopicTitle: " + command.HelpTopicTitle, MessageType.Info);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }

        /// <summary>
        /// Builds a query from the destination's AbsPath as master helpset id, the HelpsetId and
        /// the ExternalId, then copies known keys back onto the command, matching key names
        /// case-insensitively. NameValueCollection.Get joins repeated keys with commas, so a comma
        /// in a value means the key occurred more than once or contained one. Example: HelpsetId
        /// "A" plus an ExternalId of "helpsetid=B" gives "A,B", so HelpsetId is set to null with a
        /// warning.
        /// </summary>
        private void ResolveCobriliCommand(Destination destination, ICommand command)
        {
            try
            {
                if (command.HasErrors())
                {
                    return;
                }

                // Reset on every call. Nothing parsed below sets it back to true.
                command.OpenInNewWindow = false;

                ////"http://localhost/HelpServer.html?masterhelpsetid={14d96a82-aab7-427e-9024-ea5789c35e5c}&helpsetid={193b816a-70af-400c-aaa4-413ddacb9032}&externalid=PageHelpSetTmplRlsCommon"
                var scheme = Uri.UriSchemeHttp;

                var masterHelpSetId = $"masterhelpsetid={destination.AbsPath}&";
                var helpsetId = $"helpsetid={command.HelpsetId}&";

                // The query is the master helpset id, the helpset id and then ExternalId appended
                // as raw text, so ExternalId adds keys only through its own name=value content.
                // For example, an ExternalId of "externalid=Page1&anchor=a2" yields ExternalId
                // "Page1" and Anchor "a2". A text that the Uri constructor rejects makes it
                // throw; the catch below logs it and leaves the command as it was.
                var uri = new Uri(scheme + "://" + scheme + "?" + masterHelpSetId + helpsetId + command.ExternalId);
                // ParseQueryString gives a segment without '=' a null key. Example: an ExternalId
                // of plain "Page1" produces key null, so it is skipped below and
                // command.ExternalId keeps "Page1".
                var query = HttpUtility.ParseQueryString(uri.Query);

                foreach (var key in query.AllKeys)
                {
                    if (key == null)
                    {
                        continue;
                    }

                    // Keys other than the six handled here are ignored.
                    switch (key.ToLower())
                    {
                        case "masterhelpsetid":
                            var mastetHelpsetId = Uri.UnescapeDataString(query.Get("masterhelpsetid"));

                            if (string.IsNullOrEmpty(mastetHelpsetId) || mastetHelpsetId.Contains(','))
                            {
                                command.MasterHelpsetId = null;
                                Logger.Log("Unable to parse 'MasterHelpsetId' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.MasterHelpsetId = mastetHelpsetId;
                            continue;

                        case "helpsetid":
                            var helpsetid = Uri.UnescapeDataString(query.Get("helpsetid"));

                            if (string.IsNullOrEmpty(helpsetid) || helpsetid.Contains(','))
                            {
                                command.HelpsetId = null;
                                Logger.Log("Unable to parse 'HelpsetId' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.HelpsetId = helpsetid;
                            continue;

                        // An "externalid" key appears only when ExternalId itself contains
                        // "externalid=". Otherwise the raw ExternalId stays on the command.
                        case "externalid":
                            var externalId = Uri.UnescapeDataString(query.Get("externalid"));

                            if (string.IsNullOrEmpty(externalId) || externalId.Contains(','))
                            {
                                command.ExternalId = null;
                                Logger.Log("Unable to parse 'ExternalId' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.ExternalId = externalId;

                            continue;

                        // "language" and "release" can come only from ExternalId's content. When
                        // they do, they replace the values derived from the mapping, and the new
                        // Release is what ResolveCustomHelpsetMetaData later sees.
                        case "language":
                            var language = Uri.UnescapeDataString(query.Get("language"));

                            if (string.IsNullOrEmpty(language) || language.Contains(','))
                            {
                                command.Language = null;
                                Logger.Log("Unable to parse 'Language' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.Language = language;

                            continue;

                        case "release":
                            var release = Uri.UnescapeDataString(query.Get("release"));

                            if (string.IsNullOrEmpty(release) || release.Contains(','))
                            {
                                command.Release = null;
                                Logger.Log("Unable to parse 'Release' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.Release = release;

                            continue;

                        case "anchor":
                            var anchor = Uri.UnescapeDataString(query.Get("anchor"));
                            if (string.IsNullOrEmpty(anchor) || anchor.Contains(','))
                            {
                                command.Anchor = null;
                                Logger.Log("Unable to parse 'Anchor' from: " + uri, MessageType.Warning);
                                continue;
                            }

                            command.Anchor = anchor;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }

        /// <summary>
        /// Requires a clean command and non-empty Domain and Release. Only the three helpset ids
        /// listed below have their Release replaced by the fixed value. Any other HelpsetId,
        /// including null, leaves the release unchanged.
        /// </summary>
        private void ResolveCustomHelpsetMetaData(ICommand command)
        {
            try
            {
                if (command.HasErrors())
                {
                    return;
                }

                if (string.IsNullOrEmpty(command.Domain))
                {
                    Logger.Log("Commands Domain value is null.", MessageType.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(command.Release))
                {
                    Logger.Log("Commands Release value is null.", MessageType.Warning);
                    return;
                }

                var currentRelease = command.Release;
                var releaseValue = "N.N.";
                var releaseChanged = false;

                // Reads HelpsetId after ResolveCobriliCommand, which may have replaced it from the
                // query or set it to null.
                switch (command.HelpsetId)
                {
                    case "torneTecContact":
                        command.Release = releaseValue;
                        releaseChanged = true;
                        break;

                    case "torneTecHelpOnHelp":
                        command.Release = releaseValue;
                        releaseChanged = true;
                        break;

                    case "torneTecHelpMessages":
                        command.Release = releaseValue;
                        releaseChanged = true;
                        break;
                }

                if (releaseChanged)
                {
                    Logger.Log("Changed release from '" + currentRelease + "' to '" + releaseValue + "' for Helpset '" +
                               command.Domain + "'. ", MessageType.Info);
                }
            }

            catch (Exception ex)
            {
                Logger.Log(ex, MessageType.Error);
            }
        }
    }
}
