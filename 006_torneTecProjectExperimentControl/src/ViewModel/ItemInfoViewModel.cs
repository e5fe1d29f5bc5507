///  
/// @file   ItemInfoViewModel.cs
///  
/// @brief  item info view model
/// 

using System.ComponentModel;
using System.Text;
using torneTec.ProjectExperimentControls.Resources;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.ViewModel.PropertyGrid;

namespace torneTec.ProjectExperimentControls.ViewModel
{
    /// <summary>
    /// Wraps an item-info source as a bindable property-grid object that exposes its description,
    /// path, author and date, plus a footer built from the source's log. The constructor subscribes
    /// to the source's change event and calls BuildInfoText, which asks the source to update and
    /// then raises change notifications. Each later change event copies the description across and
    /// raises those notifications again. Path, Author and Date read the source on every get, so
    /// refreshing them only takes notifications. A null source makes each member return empty
    /// strings, and Uninitialize removes the event subscription.
    /// </summary>
    public class ItemInfoViewModel : INotifyPropertyChanged, IReadOnlyProvider
    {
        public event PropertyChangedEventHandler PropertyChanged; 
        private readonly string header = string.Empty;
        private string footer = string.Empty;
        private string description = string.Empty;

        /// <summary>
        /// Help identifiers used by the HelpID attributes on Description, Date, Author and Path.
        /// </summary>
        internal const int IddHelpDescription = 2627;
        internal const int IddHelpDate = 2689;
        internal const int IddHelpAuthor = 2628;
        internal const int IddHelpPath = 2688;

        /// @brief Constructor.
        public ItemInfoViewModel(IItemInfo itemBaseInterface)
        {
            SourceInterface = itemBaseInterface;
            if (SourceInterface != null)
            {
                // The source's event keeps a reference to this view model until Uninitialize
                // removes the handler.
                SourceInterface.ItemInfoChanged += SourceInterfaceOnItemInfoChanged;
            }

            BuildInfoText();
        }

        /// <summary>
        /// Runs on each change from the source. Assigning through the Description setter stores the
        /// text, writes it back to the source and raises a notification only when it differs from
        /// the cached field. For example, a cached "a" and a source "b" give a field of "b" and one
        /// Description event.
        /// </summary>
        private void SourceInterfaceOnItemInfoChanged()
        {
            if (SourceInterface != null)
            {
                Description = SourceInterface.Description;
                BuildHeader();
                SetFooter();
            }
        }

        [Browsable(false)]
        public IItemInfo SourceInterface { get; private set; }
        
        [Browsable(false)]
        public string Header
        {
            get
            {
                return header;
            }
       }

        [Browsable(false)]
        public string Footer
        {
            get
            {
                return footer;
            }
        }

        [PeLocalizableCategory("ItemInfo")]
        [LocalizableDisplayName("InfoDescription", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [LocalizableDescription("ItemInfoDescription", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [Editor(typeof(MultilineEditControlWithWatermark<ItemInfoViewModel>), typeof(UITypeEditorEx))]
        [TextFieldReadOnly]
        [HelpID(IddHelpDescription)]
        public string Description
        {
            // Each read refreshes the cached field from the source. The field therefore only
            // supplies the value when there is no source, and it is the comparison base for the
            // setter.
            get
            {
                if (SourceInterface != null)
                {
                    description = SourceInterface.Description;
                }

                return description;
            }
            set
            {
                // Equal text is ignored, so assigning the current value raises no event and does
                // not write to the source.
                if (value != description)
                {
                    description = value;
                    if (SourceInterface != null)
                    {
                        SourceInterface.Description = value;
                    }
                    OnPropertyChanged("Description");
                }
            }
        }

        [Browsable(false)]
        public bool IsReadOnly { get; set; }
        
        [Browsable(false)]
        public string PathColumn
        {
            get
            {
                // Each column label is the shared display template resource with a localized label
                // inserted into it.
                return string.Format(Resources.Resources.ItemInfoDisplayTemplate, Resources.Resources.InfoPath);
            }
        }
        
        [Browsable(false)]
        public string AuthorColumn
        {
            get
            {
                return string.Format(Resources.Resources.ItemInfoDisplayTemplate, Resources.Resources.InfoAuthor);
            }
        }
        
        [Browsable(false)]
        public string DateColumn
        {
            get
            {
                return string.Format(Resources.Resources.ItemInfoDisplayTemplate, Resources.Resources.InfoDate);
            }
        }
        
        [PeLocalizableCategory("ItemInfo")]
        [LocalizableDisplayName("InfoPath", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [LocalizableDescription("InfoTemplatePath", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [HelpID(IddHelpPath)]
        public string Path
        {
            get
            {
                // The value comes from the source on every read, which is why BuildHeader only has
                // to raise notifications.
                if (SourceInterface == null) return string.Empty;
                return SourceInterface.FullPath;
            }
        }

        [PeLocalizableCategory("ItemInfo")]
        [LocalizableDisplayName("InfoAuthor", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [LocalizableDescription("InfoTemplateAuthor", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [HelpID(IddHelpAuthor)]
        public string Author
        {

            get
            {
                if (SourceInterface == null) return string.Empty;
                return SourceInterface.Author;
            }
        }

        [PeLocalizableCategory("ItemInfo")]
        [LocalizableDisplayName("InfoDate", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [LocalizableDescription("InfoTemplateDate", "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")]
        [HelpID(IddHelpDate)]
        public string Date
        {
            get
            {
                if (SourceInterface == null) return string.Empty;
                return SourceInterface.Date;
            }
        }

        /// @brief Uninitialize.

        public void Uninitialize()
        {
            // With no source this does nothing. Otherwise it detaches the constructor's handler,
            // after which source changes no longer refresh this view model.
            if (SourceInterface != null)
            {
                SourceInterface.ItemInfoChanged -= SourceInterfaceOnItemInfoChanged;
            }
        }

        /// @brief BuildInfoText.
        public void BuildInfoText()
        {
            if (SourceInterface != null)
            {
                // Update runs before the notifications, so bindings that re-read Path, Author and
                // Date do so after the source has updated.
                SourceInterface.Update();
                BuildHeader();
                SetFooter();
            }
        }

        /// @brief onPropertyChanged.
        /// @param propertyName property name
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps an unsubscribe between the null check and the
            // call from causing a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// SourceInterface is dereferenced here, so callers must only invoke this when a source is
        /// present, as both callers check first.
        /// </summary>
        private void SetFooter()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(SourceInterface.Log);

            footer = builder.ToString();
            OnPropertyChanged("Footer");
        }

        /// <summary>
        /// Changes no field; it only raises notifications so bound views re-read the live
        /// properties.
        /// </summary>
        private void BuildHeader()
        {
            OnPropertyChanged("Header");
            OnPropertyChanged("Path");
            OnPropertyChanged("Author");
            OnPropertyChanged("Date");        
        }
    }
}
