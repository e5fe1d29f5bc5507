/*
 * Holds the search settings that QueryBuilder reads: language boosting, facet fields, extra
 * fulltext fields, and the switches and boosts for contents, title and breadcrumb title. Each
 * settings object starts with defaults: all three default fields searched, every boost 1, and
 * searching in all languages on. An XML file therefore needs only the sections and values it
 * changes. ReadFromFile loads one XML document and hands it to each section reader in turn. Each
 * reader finds its section by element name anywhere in the document and does nothing when the
 * section is absent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Jaldevia
{
    internal class QueryConfiguration
    {
        public LanguageSettings         QC_LanguageSettings                             { get;private set; }
        public AcFacets                 QC_Facets                                       { get;private set; }
        public AcMetaValues             QC_FulltextMetaValues                           { get;private set; }
        public CobriliDefaultMetaValues QC_CobriliDefaultMetaValues                     { get;private set; }

        /// <summary>
        /// A configuration never passed to ReadFromFile keeps all these defaults.
        /// </summary>
        public QueryConfiguration()
        {
            QC_LanguageSettings                                                         = new LanguageSettings();
            QC_Facets                                                                   = new AcFacets();
            QC_FulltextMetaValues                                                       = new AcMetaValues();
            QC_CobriliDefaultMetaValues                                                 = new CobriliDefaultMetaValues();
        }

        /// <summary>
        /// Returns false for a null or empty path, throws when the file is missing, and returns
        /// true once all four sections have been read. Malformed XML or numbers surface as
        /// exceptions from Load or float.Parse.
        /// </summary>
        public bool ReadFromFile(string str_file_with_query_configuration)
        {
            if (!string.IsNullOrEmpty(str_file_with_query_configuration))
            {
                if (File.Exists(str_file_with_query_configuration))
                {
                    XmlDocument xDocumentWithSettings                                   = new XmlDocument();
                    // With no resolver set, the loader does not fetch DTDs or external entities
                    // that the file references.
                    xDocumentWithSettings.XmlResolver                                   = null;
                    xDocumentWithSettings.Load(str_file_with_query_configuration);

                    QC_LanguageSettings.ReadFromXML(xDocumentWithSettings);
                    QC_Facets.ReadFromXML(xDocumentWithSettings);
                    QC_FulltextMetaValues.ReadFromXML(xDocumentWithSettings);
                    QC_CobriliDefaultMetaValues.ReadFromXML(xDocumentWithSettings);

                    return true;
                }
                else
                {
                    throw new Exception("File with query configuration does not exist: " + str_file_with_query_configuration);
                }
            }
            return false;
        }

    }

    /// <summary>
    /// By default every language qualifies, and main and other languages weigh the same, with a
    /// boost of 1 each.
    /// </summary>
    internal class LanguageSettings
    {
        public bool     SearchInAllLanguages                { get; set; }
        public float    BoostFactorForMainLanguage          { get; set; }
        public float    BoostFactorForOtherLanguages        { get; set; }
        public LanguageSettings()
        {
            SearchInAllLanguages                            = true;
            BoostFactorForMainLanguage                      = 1;
            BoostFactorForOtherLanguages                    = 1;
        }
        public void ReadFromXML(XmlDocument xDocumentWithSettings)
        {
            // '//Language' takes the first Language element anywhere in the document. Without one,
            // the defaults stay.
            XmlNode languageNodeWithSettings                = xDocumentWithSettings.SelectSingleNode("//Language");
            if (languageNodeWithSettings != null)
            {
                string str_searchInAllLanguages             = languageNodeWithSettings.SelectSingleNode("SearchInAllLanguages").InnerText;
                // Only 'true', in any letter case, turns the setting on. Anything else, such as
                // 'yes' or '1', switches searching in other languages off.
                SearchInAllLanguages                        = str_searchInAllLanguages.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                
                XmlNode boostFactorMainLangauge             = languageNodeWithSettings.SelectSingleNode("BoostFactorForMainLanguage");
                if (boostFactorMainLangauge != null)
                {
                    string str_boostFactorMainLanguage      = boostFactorMainLangauge.InnerText;
                    // Invariant culture makes the dot the decimal separator whatever the machine's
                    // locale, so '1.5' reads as 1.5.
                    BoostFactorForMainLanguage              = float.Parse(str_boostFactorMainLanguage, System.Globalization.CultureInfo.InvariantCulture);
                }
                XmlNode boostFactorOtherLangauge            = languageNodeWithSettings.SelectSingleNode("BoostFactorForOtherLanguages");
                if (boostFactorOtherLangauge != null)
                {
                    string str_boostFactorOtherLanguages    = boostFactorOtherLangauge.InnerText;
                    BoostFactorForOtherLanguages            = float.Parse(str_boostFactorOtherLanguages, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// Holds the switches and boosts for the three fields every query may search: contents, title
    /// and breadcrumb_title.
    /// </summary>
    internal class CobriliDefaultMetaValues
    {
        public bool  UseContentsForSearch                           { get; private set; }
        public bool  UseTitleForSearch                              { get; private set; }
        public bool  UseBreadCrumbTitleForSearch                    { get; private set; }
        public float BoostFactorForContents                         { get; private set; }
        public float BoostFactorForTitle                            { get; private set; }
        public float BoostFactorForBreadCrumbTitle                  { get; private set; }
        public CobriliDefaultMetaValues()
        {
            UseContentsForSearch                            = true;
            UseTitleForSearch                               = true;
            UseBreadCrumbTitleForSearch                     = true;
            BoostFactorForContents                          = 1;
            BoostFactorForTitle                             = 1;
            BoostFactorForBreadCrumbTitle                   = 1;
        }

        public void ReadFromXML(XmlDocument xDocumentWithSettings)
        {
            XmlNode cobriliDefaultMetaValuesNode            = xDocumentWithSettings.SelectSingleNode("//CobriliDefaultMetaValues");
            if (cobriliDefaultMetaValuesNode != null)
            {
                XmlNodeList nodelist_defaultMetaValues      = cobriliDefaultMetaValuesNode.SelectNodes("DefaultMetaValue");
                if (nodelist_defaultMetaValues != null)
                {
                    foreach (XmlNode metaValueNode in nodelist_defaultMetaValues)
                    {
                        // The name attribute selects which of the three fields an entry
                        // configures. Other names are read but change nothing.
                        string str_nameMetaValue            = metaValueNode.Attributes["name"].Value;
                        
                        if (metaValueNode.Attributes["useForSearch"] != null)
                        {
                            string str_useForSearch             = metaValueNode.Attributes["useForSearch"].Value;
                            if (!string.IsNullOrEmpty(str_useForSearch))
                            {
                                // Only the exact, case-sensitive value 'false' turns a field off.
                                // Nothing here sets a flag back to true, so a later entry or call
                                // cannot turn a field on again.
                                if (str_useForSearch == "false")
                                {
                                    if (str_nameMetaValue == "contents")
                                    {
                                        UseContentsForSearch = false;
                                    }
                                    else if (str_nameMetaValue == "title")
                                    {
                                        UseTitleForSearch = false;
                                    }
                                    else if (str_nameMetaValue == "breadcrumb_title")
                                    {
                                        UseBreadCrumbTitleForSearch = false;
                                    }
                                }
                            }
                        }
                        
                        // A BoostFactor child sets the boost even for a field that is switched
                        // off. AddContentQuery then skips that field, so the boost has no effect.
                        if (metaValueNode.HasChildNodes)
                        {
                            if (metaValueNode.SelectSingleNode("BoostFactor") != null)
                            {
                                string str_boostfactor      = metaValueNode.SelectSingleNode("BoostFactor").InnerText;
                                float boostfactor           = float.Parse(str_boostfactor, System.Globalization.CultureInfo.InvariantCulture);
                                if (str_nameMetaValue == "contents")
                                {
                                    BoostFactorForContents = boostfactor;
                                }
                                else if (str_nameMetaValue == "title")
                                {
                                    BoostFactorForTitle = boostfactor;
                                }
                                else if (str_nameMetaValue == "breadcrumb_title")
                                {
                                    BoostFactorForBreadCrumbTitle = boostfactor;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Extra metadata fields searched along with the text, keyed by MetaKey. AddContentQuery adds
    /// one boosted SHOULD clause for each entry.
    /// </summary>
    internal class AcMetaValues
    {
        /// <summary>
        /// Filled only by ReadFromXML. It stays empty when the file has no
        /// MetaValuesForFulltextSearch section, and then no extra fields are searched.
        /// </summary>
        public Dictionary<string, AcMetaValue> AllMetaValues;

        public AcMetaValues() 
        {
            AllMetaValues                                   = new Dictionary<string, AcMetaValue>();
        }

        public void ReadFromXML(XmlDocument xDocumentWithSettings)
        {
            XmlNode metaValuesForFulltextSearch             = xDocumentWithSettings.SelectSingleNode("//MetaValuesForFulltextSearch");
            if (metaValuesForFulltextSearch != null)
            {
                XmlNodeList nodelist_metaValues             = metaValuesForFulltextSearch.SelectNodes("MetaValue");
                if (nodelist_metaValues != null)
                {
                    foreach (XmlNode metaValueNode in nodelist_metaValues)
                    {
                        // MetaKey is the field name the query parser searches. BoostFactor is
                        // optional and defaults to 1.
                        string str_metaKey                  = metaValueNode.SelectSingleNode("MetaKey").InnerText;
                        float boostfactor = 1;
                        if (metaValueNode.SelectSingleNode("BoostFactor") != null)
                        {
                            string str_boostfactor          = metaValueNode.SelectSingleNode("BoostFactor").InnerText;
                            boostfactor                     = float.Parse(str_boostfactor, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        
                        AcMetaValue a_metaValue             = new AcMetaValue();
                        a_metaValue.MetaKey                 = str_metaKey;
                        a_metaValue.BoostFactor             = boostfactor;

                        // Dictionary.Add throws on a repeated MetaKey, so each key may appear only
                        // once per file. Reading a second file into the same object also throws
                        // for keys already present.
                        AllMetaValues.Add(str_metaKey, a_metaValue);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Fields that can be used as facets, keyed by MetaKey. QueryBuilder ignores selected facet
    /// keys that are not listed here.
    /// </summary>
    internal class AcFacets
    {
        /// <summary>
        /// Empty when the file has no Facets section. CreateQuery then adds no facet clauses at
        /// all, even for selected values.
        /// </summary>
        public Dictionary<string, Facet> AllFacets;

        public AcFacets() 
        {
            AllFacets                                       = new Dictionary<string, Facet>();
        }

        public void ReadFromXML(XmlDocument xDocumentWithSettings)
        {
            XmlNode facetsNode                              = xDocumentWithSettings.SelectSingleNode("//Facets");
            if (facetsNode != null)
            {
                XmlNodeList nodelist_facets                 = facetsNode.SelectNodes("Facet");
                if (nodelist_facets != null)
                {
                    foreach (XmlNode metaValueNode in nodelist_facets)
                    {
                        // Uses the same layout as MetaValue entries: a required MetaKey and an
                        // optional BoostFactor, defaulting to 1, that weights every term of this
                        // facet.
                        string str_metaKey                  = metaValueNode.SelectSingleNode("MetaKey").InnerText;
                        float boostfactor                   = 1;
                        if (metaValueNode.SelectSingleNode("BoostFactor") != null)
                        {
                            string str_boostfactor          = metaValueNode.SelectSingleNode("BoostFactor").InnerText;
                            boostfactor                     = float.Parse(str_boostfactor, System.Globalization.CultureInfo.InvariantCulture);
                        }

                        Facet a_facet                       = new Facet();
                        a_facet.MetaKey                     = str_metaKey;
                        a_facet.BoostFactor                 = boostfactor;

                        // As with meta values, a duplicate MetaKey makes Add throw.
                        AllFacets.Add(str_metaKey, a_facet);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one fulltext field, with an empty key and a boost of 1 as defaults.
    /// </summary>
    internal class AcMetaValue
    {
        public AcMetaValue()
        {
            MetaKey = "";
            BoostFactor = 1;
        }
        public string MetaKey     { get; set; }
        public float BoostFactor { get; set; }
    }

    /// <summary>
    /// Holds one facet field, with the same defaults.
    /// </summary>
    internal class Facet
    {
        public Facet()
        {
            MetaKey                                         = "";
            BoostFactor                                     = 1;
        }
        public string MetaKey                               { get; set; }
        public float BoostFactor                            { get; set; }
    }

}
