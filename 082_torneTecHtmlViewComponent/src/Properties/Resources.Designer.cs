namespace torneTec.HtmlViewComponent.Properties {
    /// <summary>
    ///   The texts and icon of the HTML view component (Resources.resx; the icon is not shipped, so
    ///   HtmlDocumentIcon is null).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.HtmlViewComponent.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap HtmlDocumentIcon {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("HtmlDocumentIcon", resourceCulture);
            }
        }

        internal static string MessageDialogTitle {
            get {
                return ResourceManager.GetString("MessageDialogTitle", resourceCulture);
            }
        }

        internal static string UnsavedHtmlDocumentTitle {
            get {
                return ResourceManager.GetString("UnsavedHtmlDocumentTitle", resourceCulture);
            }
        }

        internal static string HtmlDocumentFileFilter {
            get {
                return ResourceManager.GetString("HtmlDocumentFileFilter", resourceCulture);
            }
        }

        internal static string UrlVoidArgumentError {
            get {
                return ResourceManager.GetString("UrlVoidArgumentError", resourceCulture);
            }
        }

        internal static string UrlNotAbsoluteArgumentError {
            get {
                return ResourceManager.GetString("UrlNotAbsoluteArgumentError", resourceCulture);
            }
        }

        internal static string DefaultHtmlDocumentCaption {
            get {
                return ResourceManager.GetString("DefaultHtmlDocumentCaption", resourceCulture);
            }
        }

        internal static string IndexNullArgumentError {
            get {
                return ResourceManager.GetString("IndexNullArgumentError", resourceCulture);
            }
        }

        internal static string InvalidIndexTypeArgumentError {
            get {
                return ResourceManager.GetString("InvalidIndexTypeArgumentError", resourceCulture);
            }
        }

        internal static string RefreshDocumentCommandCaption {
            get {
                return ResourceManager.GetString("RefreshDocumentCommandCaption", resourceCulture);
            }
        }

        internal static string RefreshDocumentCommandTooltip {
            get {
                return ResourceManager.GetString("RefreshDocumentCommandTooltip", resourceCulture);
            }
        }

        internal static string RefreshDocumentCommandDescription {
            get {
                return ResourceManager.GetString("RefreshDocumentCommandDescription", resourceCulture);
            }
        }
    }
}
