using System;
using System.Collections.Generic;
using System.Xml;

namespace Jaldevia
{
    /// <summary>
    /// enthaelt Information, welche man über die Suche mehr erfahren moechte.
    /// Zu solchen Informationen gehören Meta-Daten der Cobrili-Documente etwa mit den Attributen metaKey und metaValue
    /// durch Oberflaeche wird so z.B. gefragt: zeige ergebnisse nur unter der restriktion, dass wir METAKEY = metaKeyType und METAKEYVALUE = metaKeyValueType haben
    /// </summary>
    internal class QueryExtraData
    {
        /// <summary>
        /// Key: metaKey, Value: metaValue
        /// </summary>
        public Dictionary<String, List<string>> Dict_MetaKey_MetaValues;
		
		/// <summary>
		/// Keys and values of facets that are OR'ed together across keys, instead of AND'ed per
		/// key.
		/// </summary>
		public Dictionary<String, List<string>> Dict_MetaKey_MetaValues_ForCombinedFacets;

        public QueryExtraData()
        {
            Dict_MetaKey_MetaValues                             = new Dictionary<string, List<string>>();
			Dict_MetaKey_MetaValues_ForCombinedFacets			= new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Reads MetaEntry and MetaEntryForCombinedFacet elements under the first MetaData element.
        /// The XML resolver is cleared so no external resources are loaded.
        /// </summary>
        public void ReadFromString(string str_extra_query_data_as_xml_string)
        {
            if (!string.IsNullOrEmpty(str_extra_query_data_as_xml_string))
            {
                XmlDocument xDocxmlQueryData                    = new XmlDocument();
                xDocxmlQueryData.XmlResolver                    = null;
                xDocxmlQueryData.LoadXml(str_extra_query_data_as_xml_string);

                XmlNode metaDataNode = xDocxmlQueryData.SelectSingleNode("//MetaData");
                if (metaDataNode != null)
                {
                    //hierbei werden die MetaEntries eingelsen. Wenn ein Knoten dann MetaEntry heißt, dann nimm den Teilbaum mit bzw. holen die auf der CSharpmetaEntryNode Ebene verorteteten Elemente, also
                    //hier mit der xpath syntax: MetaKey oder MetaValue.
                    XmlNodeList metaEntries_nodeList            = metaDataNode.SelectNodes("MetaEntry");
                    if (metaEntries_nodeList != null)
                    {
                        foreach (XmlNode a_metaEntryNode in metaEntries_nodeList)                       //einzel MetaEntryNoden durchlaufen
                        {
                            // Throws when a MetaEntry lacks a MetaKey child. InnerXml keeps
                            // markup, so escaped characters stay in their escaped form.
                            string str_metaKey                  = a_metaEntryNode.SelectSingleNode("MetaKey").InnerXml;
							
                            List<string> new_listWithMetaValues = new List<string>();
                            XmlNodeList metaValues_nodeList     = a_metaEntryNode.SelectNodes("MetaValue");
                            if (metaValues_nodeList != null)
                            {
                                foreach (XmlNode a_metaValueNode in metaValues_nodeList)                // einzelen MetaKeyNoden durchlaufen und einzel Vals.
                                {
                                    string str_value            = a_metaValueNode.InnerXml;
                                    new_listWithMetaValues.Add(str_value);
                                }
                            }

                            // Repeated MetaEntry elements for the same key are merged, and
                            // duplicate values are kept.
                            if (Dict_MetaKey_MetaValues.ContainsKey(str_metaKey)) Dict_MetaKey_MetaValues[str_metaKey].AddRange(new_listWithMetaValues);
                            else Dict_MetaKey_MetaValues.Add(str_metaKey, new_listWithMetaValues);
                        }
                    }
					
					
					XmlNodeList metaEntries_nodeList_ForCombindedFacets = metaDataNode.SelectNodes("MetaEntryForCombinedFacet");
                    if (metaEntries_nodeList_ForCombindedFacets != null)
                    {
                        foreach (XmlNode a_metaEntryNode in metaEntries_nodeList_ForCombindedFacets)                       //einzel MetaEntryNoden durchlaufen
                        {
                            string str_metaKey                  = a_metaEntryNode.SelectSingleNode("MetaKey").InnerXml;
							
                            List<string> new_listWithMetaValues = new List<string>();
                            XmlNodeList metaValues_nodeList     = a_metaEntryNode.SelectNodes("MetaValue");
                            if (metaValues_nodeList != null)
                            {
                                foreach (XmlNode a_metaValueNode in metaValues_nodeList)                // einzelen MetaKeyNoden durchlaufen und einzel Vals.
                                {
                                    string str_value            = a_metaValueNode.InnerXml;
                                    new_listWithMetaValues.Add(str_value);
                                }
                            }

						    // Same merge rule as for single facets; both maps are filled from the
						    // same MetaData element.
						    if (Dict_MetaKey_MetaValues_ForCombinedFacets.ContainsKey(str_metaKey)) Dict_MetaKey_MetaValues_ForCombinedFacets[str_metaKey].AddRange(new_listWithMetaValues);
							else Dict_MetaKey_MetaValues_ForCombinedFacets.Add(str_metaKey, new_listWithMetaValues);
                        }
                    }
                }
                    



            }
            else
            {
            }
        }
    }
}
