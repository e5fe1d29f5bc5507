using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace torneTec.Common.MessageResourceHandler
{
    /// <summary>Message texts by main module, sub module, message code and culture.</summary>
    public interface ITextResourceContainer
    {
        /// <summary>Adds a folder whose message text files (*.MessageTexts.xml) are searched.</summary>
        void AddResourcePath(string path, SearchOption searchOption);

        /// <summary>The text (a format string) of the message in the culture, else in its parent
        /// cultures, else in the neutral texts; null when there is none.</summary>
        string GetMessageText(int mainModuleNumber, int subModuleNumber, int messageCode, CultureInfo culture);
    }

    public static class TextResourceContainerFactory
    {
        public static ITextResourceContainer Create()
        {
            return new TextResourceContainer();
        }
    }

    /// <summary>
    /// Reads message text files of the form
    /// &lt;MessageTexts MainModuleNumber="213" SubModuleNumber="1" Culture="en"&gt;&lt;Message Code="1"&gt;text {0}&lt;/Message&gt;&lt;/MessageTexts&gt;
    /// (no Culture attribute: neutral texts). The files are read at each look-up.
    /// </summary>
    internal class TextResourceContainer : ITextResourceContainer
    {
        private const string FilePattern = "*.MessageTexts.xml";
        private readonly List<KeyValuePair<string, SearchOption>> paths = new List<KeyValuePair<string, SearchOption>>();

        public void AddResourcePath(string path, SearchOption searchOption)
        {
            paths.Add(new KeyValuePair<string, SearchOption>(path, searchOption));
        }

        public string GetMessageText(int mainModuleNumber, int subModuleNumber, int messageCode, CultureInfo culture)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (KeyValuePair<string, SearchOption> path in paths)
            {
                if (!Directory.Exists(path.Key))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(path.Key, FilePattern, path.Value))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    XmlElement root = document.DocumentElement;
                    if (root.GetAttribute("MainModuleNumber") != mainModuleNumber.ToString(CultureInfo.InvariantCulture)
                        || root.GetAttribute("SubModuleNumber") != subModuleNumber.ToString(CultureInfo.InvariantCulture))
                    {
                        continue;
                    }
                    foreach (XmlElement message in root.GetElementsByTagName("Message"))
                    {
                        if (message.GetAttribute("Code") == messageCode.ToString(CultureInfo.InvariantCulture))
                        {
                            texts[root.GetAttribute("Culture")] = message.InnerText;
                        }
                    }
                }
            }
            for (CultureInfo c = culture ?? CultureInfo.InvariantCulture; ; c = c.Parent)
            {
                string text;
                if (texts.TryGetValue(c.Name, out text))
                {
                    return text;
                }
                if (c.Equals(CultureInfo.InvariantCulture))
                {
                    return null;
                }
            }
        }
    }
}
