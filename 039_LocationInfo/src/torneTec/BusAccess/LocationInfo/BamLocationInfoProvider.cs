/*
 * Finds the full path of DsBusAccessManagerAP.dll for the running process. When
 * DsBusAccessManager.xml sits beside the executable, its encrypted LocationInfo entries are
 * decrypted with the lowercase executable name as the password. The folder paired with that
 * executable name is then resolved against the executable's folder. Without that file, only
 * executables whose names begin with python, nunit or caldemo get a folder, taken from the
 * INSTALLATIONSET_UNDER_TEST environment variable. Exceptions in these lookups are swallowed and
 * reported as a false result with a null out value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

#nullable disable
namespace torneTec.BusAccess.LocationInfo;

public class BamLocationInfoProvider
{
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool GetBamLocation(out string bamApiDllFullName)
    {
        string bamLocationPath = null;
        bool bamLocation = false;
        bamApiDllFullName = null;
        try
        {
            bamLocationPath = null;
            string parentExeName = Process.GetCurrentProcess().MainModule.FileName;
            string exeFolder = Path.GetDirectoryName(parentExeName);
            parentExeName = Path.GetFileName(parentExeName);
            // When the settings file exists, the environment lookup is never tried, even if the
            // file yields no folder.
            string settingsFileName = Path.Combine(exeFolder, "DsBusAccessManager.xml");
            if (File.Exists(settingsFileName))
            {
                // For App.exe the password is app.exe. A relative folder from the file is resolved
                // against the executable's folder, and a rooted one is kept as it is, since
                // Path.Combine returns its second argument when that argument is rooted.
                if (BamLocationInfoProvider.GetBamLocationPathFromXml(settingsFileName, parentExeName, parentExeName.ToLower(), out bamLocationPath))
                    bamLocationPath = Path.GetFullPath(Path.Combine(exeFolder, bamLocationPath));
            }
            else
                BamLocationInfoProvider.GetBamLocationPathFromInstallationManager(parentExeName, out bamLocationPath);
            if (!string.IsNullOrEmpty(bamLocationPath))
            {
                string path = Path.Combine(bamLocationPath, "DsBusAccessManagerAP.dll");
                if (File.Exists(path))
                {
                    bamApiDllFullName = path;
                    bamLocation = true;
                }
            }
        }
        catch (Exception ex)
        {
        }
        return bamLocation;
    }

    /// <summary>
    /// Only a LocationInfo element with Version 1.0 is read. Each of its Value children is
    /// decrypted in turn, and the first whose text splits into exactly two parts, with the first
    /// matching the executable name, supplies the path. The match ignores case and surrounding
    /// spaces.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool GetBamLocationPathFromXml(
        string xmlFileFullName,
        string parentExeName,
        string decryptionPassword,
        out string bamLocationPath)
    {
        bool locationPathFromXml = false;
        bamLocationPath = null;
        try
        {
            string locationInfoName = "LocationInfo";
            string valueName = "Value";
            string versionName = "Version";
            char[] separator = new char[1] { '|' };
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external resources that the file refers to.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlFileFullName);
            foreach (XmlNode locationInfoNode in xmlDocument.DocumentElement.ChildNodes)
            {
                // Only the first LocationInfo element is examined; the break after it ends the
                // search even when its version does not match.
                if (locationInfoName == locationInfoNode.LocalName)
                {
                    string version = null;
                    foreach (XmlNode attribute in locationInfoNode.Attributes)
                    {
                        if (versionName == attribute.LocalName)
                        {
                            version = attribute.Value;
                            break;
                        }
                    }
                    if ("1.0" == version)
                    {
                        foreach (XmlNode valueNode in locationInfoNode.ChildNodes)
                        {
                            if (valueName == valueNode.LocalName)
                            {
                                string cipherText = valueNode.InnerText;
                                string clearText = null;
                                if (BamLocationInfoProvider.DecryptString(cipherText, decryptionPassword, out clearText))
                                {
                                    // Example: "App.exe | ..\bin" splits into two parts, matches
                                    // App.exe and gives the path "..\bin"; text with a second '|'
                                    // splits into three parts and is skipped.
                                    string[] entryParts = clearText.Split(separator);
                                    if (2 == entryParts.Length && parentExeName.Equals(entryParts[0].Trim(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        bamLocationPath = entryParts[1].Trim();
                                        locationPathFromXml = true;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
        }
        return locationPathFromXml;
    }

    /// <summary>
    /// Example: with the variable set to S, S\Main\bin is used if that folder exists, otherwise S
    /// itself; the result is true only when the chosen folder exists.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool GetBamLocationPathFromInstallationManager(string parentExeName, out string bamLocationPath)
    {
        string installationSetPath = null;
        bool locationPathFromManager = false;
        bamLocationPath = null;
        try
        {
            if (parentExeName.ToLower().StartsWith("python") || parentExeName.ToLower().StartsWith("nunit") || parentExeName.ToLower().StartsWith("caldemo"))
            {
                string variable = "INSTALLATIONSET_UNDER_TEST";
                string binSubfolder = "Main\\bin";
                installationSetPath = Environment.GetEnvironmentVariable(variable);
                if (!string.IsNullOrEmpty(installationSetPath))
                {
                    string binPath = Path.Combine(installationSetPath, binSubfolder);
                    bamLocationPath = binPath;
                    if (!Directory.Exists(binPath))
                        bamLocationPath = installationSetPath;
                    locationPathFromManager = Directory.Exists(bamLocationPath);
                }
            }
        }
        catch (Exception ex)
        {
        }
        return locationPathFromManager;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool EncryptString(string clearText, string password, out string cipherText)
    {
        bool flag = false;
        cipherText = null;
        try
        {
            cipherText = BamLocationInfoCryptography.EncryptString(clearText, password);
            flag = true;
        }
        catch (Exception ex)
        {
        }
        return flag;
    }

    /// <summary>
    /// Any exception from BamLocationInfoCryptography becomes false with a null clearText, which
    /// the XML lookup treats as a non-matching entry.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool DecryptString(string cipherText, string password, out string clearText)
    {
        bool flag = false;
        clearText = null;
        try
        {
            clearText = BamLocationInfoCryptography.DecryptString(cipherText, password);
            flag = true;
        }
        catch (Exception ex)
        {
        }
        return flag;
    }
}
