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
        string path1 = (string) null;
        bool bamLocation = false;
        bamApiDllFullName = (string) null;
        try
        {
            path1 = (string) null;
            // Both sources are keyed on the host executable's file name, not on this library's
            // location.
            string parentExeName = Process.GetCurrentProcess().MainModule.FileName;
            string path2_1 = Path.GetDirectoryName(parentExeName);
            parentExeName = Path.GetFileName(parentExeName);
            string path2_2 = Path.Combine(path2_1, "DsBusAccessManager.xml");
            // When the settings file exists, the test-host fallback is never tried, even if no
            // matching entry is found.
            if (File.Exists(path2_2))
            {
                // The lower-cased exe name serves as the decryption password. A relative stored
                // path is resolved against the executable's folder.
                if (BamLocationInfoProvider.GetBamLocationPathFromXml(path2_2, parentExeName, parentExeName.ToLower(), out path1))
                    path1 = Path.GetFullPath(Path.Combine(path2_1, path1));
            }
            else
                BamLocationInfoProvider.GetBamLocationPathFromInstallationManager(parentExeName, out path1);
            // Success requires the library file itself to exist in the chosen folder, not just the
            // folder.
            if (!string.IsNullOrEmpty(path1))
            {
                string path = Path.Combine(path1, "DsBusAccessManagerAP.dll");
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

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool GetBamLocationPathFromXml(
        string xmlFileFullName,
        string parentExeName,
        string decryptionPassword,
        out string bamLocationPath)
    {
        bool locationPathFromXml = false;
        bamLocationPath = (string) null;
        try
        {
            string str1 = "LocationInfo";
            string str2 = "Value";
            string str3 = "Version";
            char[] chArray = new char[1] { '|' };
            XmlDocument xmlDocument = new XmlDocument();
            // Clearing the resolver stops external entities and DTDs from being fetched while the
            // file loads.
            xmlDocument.XmlResolver = (XmlResolver) null;
            xmlDocument.Load(xmlFileFullName);
            foreach (XmlNode childNode1 in xmlDocument.DocumentElement.ChildNodes)
            {
                // Only the first LocationInfo element is examined; the break at 538 ends the
                // search even when its version does not match.
                if (str1 == childNode1.LocalName)
                {
                    string str4 = (string) null;
                    foreach (XmlNode attribute in childNode1.Attributes)
                    {
                        if (str3 == attribute.LocalName)
                        {
                            str4 = attribute.Value;
                            break;
                        }
                    }
                    // Only version "1.0" entries are read; any other version means no path is
                    // found.
                    if ("1.0" == str4)
                    {
                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                        {
                            if (str2 == childNode2.LocalName)
                            {
                                string cipherText = childNode2.InnerText;
                                string clearText = (string) null;
                                // A failed decryption, for example one made with another exe's
                                // password, skips the entry rather than aborting the search.
                                if (BamLocationInfoProvider.DecryptString(cipherText, decryptionPassword, out clearText))
                                {
                                    string[] strArray = clearText.Split(chArray);
                                    // The clear text must be exactly "exeName|path". The name must
                                    // match ignoring case, and extra pipes cause the entry to be
                                    // rejected.
                                    if (2 == strArray.Length && parentExeName.Equals(strArray[0].Trim(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        bamLocationPath = strArray[1].Trim();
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

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool GetBamLocationPathFromInstallationManager(string parentExeName, out string bamLocationPath)
    {
        string path2_1 = (string) null;
        bool locationPathFromManager = false;
        bamLocationPath = (string) null;
        try
        {
            // Only hosts whose names begin with python, nunit or caldemo use the environment
            // fallback; all others get false.
            if (parentExeName.ToLower().StartsWith("python") || parentExeName.ToLower().StartsWith("nunit") || parentExeName.ToLower().StartsWith("caldemo"))
            {
                string variable = "INSTALLATIONSET_UNDER_TEST";
                string path2_2 = "Main\\bin";
                path2_1 = Environment.GetEnvironmentVariable(variable);
                if (!string.IsNullOrEmpty(path2_1))
                {
                    string path2_3 = Path.Combine(path2_1, path2_2);
                    bamLocationPath = path2_3;
                    // Falls back to the installation root when it has no Main\bin subfolder; true
                    // only if the chosen folder exists.
                    if (!Directory.Exists(path2_3))
                        bamLocationPath = path2_1;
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
        cipherText = (string) null;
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

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool DecryptString(string cipherText, string password, out string clearText)
    {
        bool flag = false;
        clearText = (string) null;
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
