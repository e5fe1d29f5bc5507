/*
 * Parses a help request URI into an ICommand that it fills in place. Parse splits off the query,
 * unescapes the rest, and builds a Uri. It takes the user info and host as access identifier and
 * server, derives the command kind from the path segments, and then copies recognized query values
 * into the command after checking each one. It returns true once the URI is built and read, even
 * if single values were rejected. It returns false only when the URI cannot be created or an
 * exception is caught, and in that case the command may be partly filled.
 */
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;
using System;
using System.Linq;
using System.Web;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    public class ProtocolParser : IProtocolParser
    {
        public ProtocolParser(ILogger logger)
        {
            Logger = logger;
        }

        private ILogger Logger
        {
            get;
        }

        /// <summary>
        /// The given command is changed directly and no copy is made, so the caller sees every
        /// assignment, including those made before a failure.
        /// </summary>
        public bool Parse(string protocol, ICommand command)
        {
            var parsedCommand = command;
            var success = false;

            try
            {
                // The part before the query is unescaped once before the URI is built; the query
                // keeps its escapes, so an encoded '&', '=' or '#' stays inside its value. Query
                // values are unescaped twice below, so a value encoded twice comes out fully decoded.
                var queryPart = protocol.IndexOf('?') < 0 ? "" : protocol.Substring(protocol.IndexOf('?'));
                protocol = Uri.UnescapeDataString(protocol.Substring(0, protocol.Length - queryPart.Length)) + queryPart;

                if (Uri.TryCreate(protocol, UriKind.RelativeOrAbsolute, out var uri))
                {
                    parsedCommand.AccessIdentifier = uri.UserInfo;
                    parsedCommand.Server = uri.Host;

                    // Becomes true once Open, Search or OpenMedia is matched; after that, any
                    // later non-empty segment turns the command into Close and stops the loop.
                    var validate = false;
                    // Segments keep their trailing slash, and the first segment is the lone '/',
                    // which the length filter drops. Traces: '/Open/' gives Open; '/Open/Extra'
                    // gives Close; '/Foo/Search' gives Search, since unknown names are skipped;
                    // '/Close/Open' gives Open, because Close does not set validate. With no known
                    // segment, CommandType keeps the value the command already had.
                    foreach (var segment in uri.Segments.Where(x => x.Length > 1))
                    {
                        if (!validate)
                        {
                            switch (segment.TrimEnd('/'))
                            {
                                case "Open":
                                    parsedCommand.CommandType = CommandType.Open;
                                    validate = true;
                                    break;
                                case "Search":
                                    parsedCommand.CommandType = CommandType.Search;
                                    validate = true;
                                    break;
                                case "OpenMedia":
                                    parsedCommand.CommandType = CommandType.OpenMedia;
                                    validate = true;
                                    break;
                                case "Close":
                                    parsedCommand.CommandType = CommandType.Close;
                                    break;
                            }
                        }
                        else
                        {
                            parsedCommand.CommandType = CommandType.Close;
                            break;
                        }
                    }

                    // ParseQueryString already URL-decodes keys and values and turns '+' into a
                    // space. Get returns the values of a repeated key joined by commas, so
                    // 'Domain=A&Domain=B' yields 'A,B'.
                    var query = HttpUtility.ParseQueryString(uri.Query);

                    // The switch compares keys case-sensitively, so 'caller=X' is ignored, and
                    // keys that are not listed leave their properties untouched.
                    foreach (var key in query.AllKeys)
                    {
                        switch (key)
                        {
                            case "Caller":
                                // This is the second decoding pass: a value sent as '%2541'
                                // reaches this line as '%41' and leaves it as 'A'.
                                var caller = Uri.UnescapeDataString(query.Get("Caller"));
                                // The comma test rejects repeated keys, and also any value that
                                // holds a comma after decoding, such as one sent as '%2C'. Empty
                                // values like 'Caller=' fail too.
                                if (string.IsNullOrEmpty(caller) || caller.Contains(','))
                                {
                                    // Only Caller is cleared here; ProductName and ProductUniqueId
                                    // keep their previous values, although errors for them are
                                    // logged as well.
                                    parsedCommand.Caller = null;
                                    Logger.Log("Unable to parse 'Caller' from: " + uri, MessageType.Error);
                                    Logger.Log("Unable to parse 'ProductName' from: " + uri, MessageType.Error);
                                    Logger.Log("Unable to parse 'ProductUniqueId' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    // One caller value serves as caller, product name and product
                                    // unique id alike.
                                    parsedCommand.Caller = caller;
                                    parsedCommand.ProductName = caller;
                                    parsedCommand.ProductUniqueId = caller;
                                }
                                break;

                            case "ProductVersionMajor":
                                var productVersionMajor = Uri.UnescapeDataString(query.Get("ProductVersionMajor"));
                                if (string.IsNullOrEmpty(productVersionMajor) || productVersionMajor.Contains(','))
                                {
                                    parsedCommand.ProductVersionMajor = null;
                                    Logger.Log("Unable to parse 'ProductVersionMajor' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.ProductVersionMajor = productVersionMajor;
                                }
                                break;
                            case "ProductVersionMinor":
                                var productVersionMinor = Uri.UnescapeDataString(query.Get("ProductVersionMinor"));
                                if (string.IsNullOrEmpty(productVersionMinor) || productVersionMinor.Contains(','))
                                {
                                    parsedCommand.ProductVersionMinor = null;
                                    Logger.Log("Unable to parse 'ProductVersionMinor' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.ProductVersionMinor = productVersionMinor;
                                }
                                break;
                            case "Domain":
                                var domain = Uri.UnescapeDataString(query.Get("Domain"));
                                if (string.IsNullOrEmpty(domain) || domain.Contains(','))
                                {
                                    parsedCommand.Domain = null;
                                    Logger.Log("Unable to parse 'Domain' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.Domain = domain;
                                }
                                break;
                            case "Context":
                                var context = Uri.UnescapeDataString(query.Get("Context"));
                                if (string.IsNullOrEmpty(context) || context.Contains(','))
                                {
                                    parsedCommand.Context = null;
                                    Logger.Log("Unable to parse 'Context' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.Context = context;
                                }
                                break;
                            case "ShowNavigator":
                                var showNavigator = Uri.UnescapeDataString(query.Get("ShowNavigator"));

                                if (string.IsNullOrEmpty(showNavigator) || showNavigator.Contains(','))
                                {
                                    parsedCommand.ShowNavigator = null;
                                    Logger.Log("Unable to parse 'ShowNavigator' from: " + uri, MessageType.Error);
                                }
                                else if (bool.TryParse(showNavigator, out var bShowNavigator))
                                {
                                    parsedCommand.ShowNavigator = bShowNavigator;
                                }
                                else
                                {
                                    parsedCommand.ShowNavigator = null;
                                    Logger.Log("Unable to parse 'ShowNavigator' from: " + uri, MessageType.Error);
                                }
                                break;
                            case "SearchText":
                                var searchText = Uri.UnescapeDataString(query.Get("SearchText"));
                                if (string.IsNullOrEmpty(searchText) || searchText.Contains(','))
                                {
                                    parsedCommand.SearchText = null;
                                    Logger.Log("Unable to parse 'SearchText' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.SearchText = searchText;
                                }
                                break;
                            case "Scope":
                                var scope = Uri.UnescapeDataString(query.Get("Scope"));
                                if (string.IsNullOrEmpty(scope) || scope.Contains(','))
                                {
                                    parsedCommand.Scope = null;
                                    Logger.Log("Unable to parse 'Scope' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.Scope = scope;
                                }

                                break;
                            case "Type":
                                var type = Uri.UnescapeDataString(query.Get("Type"));
                                if (string.IsNullOrEmpty(type) || type.Contains(','))
                                {
                                    parsedCommand.Type = null;
                                    Logger.Log("Unable to parse 'Type' from: " + uri, MessageType.Error);
                                }
                                else
                                {
                                    parsedCommand.Type = type;
                                }
                                break;
                        }
                    }

                    // Reached after the query loop however many single values were rejected; the
                    // per-value log entries are the only record of those rejections.
                    success = true;
                }
                else
                {
                    Logger.Log("Unable to create uri from command " + uri, MessageType.Error);
                }
            }
            catch (Exception exception)
            {
                // A null protocol, a null command or a relative URI ends here; the exception is
                // logged and false is returned, and the command keeps the changes made up to that
                // point.
                Logger.Log(exception, MessageType.Error);
            }

            return success;
        }
    }
}
