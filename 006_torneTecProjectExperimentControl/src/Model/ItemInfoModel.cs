using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentInternalLib5;
using System.ComponentModel;

#pragma warning disable format

namespace torneTec.ProjectExperimentControls.Model
{
    /// <summary>
    /// This model represents the iteminfo element of the file <code>.dsnavigator</code>
    /// </summary>
    public class ItemInfoModel : IItemInfo
    {
        #region Constants
        // Constants for the element names of the
        // elements of the ItemInfo node

        /// <summary>
        /// The name of the element containing the files path
        /// </summary>
        private const string PropIteminfoPath = "Path";

        /// <summary>
        /// The name of the element containing the author
        /// </summary>
        private const string PropIteminfoAuth = "Author";

        /// <summary>
        /// The name of the element containing the date
        /// </summary>
        private const string PropIteminfoDate = "Date";

        /// <summary>
        /// The name of the element containing the original location
        /// </summary>
        private const string PropIteminfoDocs = "Docs";

        /// <summary>
        /// The name of the element containing the contact information
        /// </summary>
        private const string PropIteminfoAddi = "AddInfo";

        /// <summary>
        /// The name of the element containing the description
        /// </summary>
        private const string PropIteminfoDesc = "Descr";

        /// <summary>
        /// The name of the element containing the log
        /// </summary>
        private const string PropIteminfoLog = "Log";

        /// <summary>
        /// The name of the element containing the helpfile path
        /// </summary>
        private const string PropIteminfoAdded2Db = "AddInfoDb";
        #endregion

        #region Private Fields

        /// <summary>
        /// Stores this items owner element of type <see cref="NavigatorItemBaseModel"/>
        /// </summary>
        private NavigatorItemBaseModel owner;

        /// <summary>
        /// Stores the value of the <see cref="Log"/> property
        /// </summary>
        private string log;

        /// <summary>
        /// Stores the value of the <see cref="OriginalLocation"/> property
        /// </summary>
        private string originalLocation;

        /// <summary>
        /// Stores the value of the <see cref="Path"/> property
        /// </summary>
        private string path;

        /// <summary>
        /// Stores the value of the <see cref="Added2Db"/> property
        /// </summary>
        private string added2Db;

        /// <summary>
        /// Stores the value of the <see cref="Date"/> property
        /// </summary>
        private string date;

        /// <summary>
        /// Stores the value of the <see cref="Author"/> property
        /// </summary>
        private string author;

        /// <summary>
        /// Stores the value of the <see cref="AddInfo"/> property
        /// </summary>
        private string addInfo;

        /// <summary>
        /// Stores the value of the <see cref="Description"/> property
        /// </summary>
        private string description;
        #endregion

        #region Events

        /// <summary>
        /// Raised when the iteminfo has changed.
        /// </summary>
        public event ItemInfoChangedEventHandler ItemInfoChanged;
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="owner">The owner of this iteminfo</param>
        public ItemInfoModel(NavigatorItemBaseModel owner)
        {
            // Description starts empty rather than null, so the first value loaded in Update is
            // compared against an empty string.
            this.description = string.Empty;
            this.owner = owner;
            // Update runs after owner is set, so the constructor already fills every field from
            // the navigator item; ItemInfoChanged has no subscribers yet, so nothing is raised
            // here.
            this.Update(owner);
        }
        #endregion

        #region Public Properties
        /*************************************************************
         **
         ** Public Properties
         **
         ************************************************************/
        /// <summary>
        /// Gets or sets the date
        /// </summary>
        public string Date
        {
            get { return this.date; }
            set
            {
                // Setting the same value again raises no event; only a real change notifies
                // listeners.
                if (date != value)
                {
                    date = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the helpfile
        /// </summary>
        public string Added2Db
        {
            get { return this.added2Db; }
            set
            {
                if (added2Db != value)
                {
                    added2Db = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info path
        /// </summary>
        public string Path
        {
            get { return this.path; }
            set
            {
                if (path != value)
                {
                    path = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info for the original location
        /// </summary>
        public string OriginalLocation
        {
            get { return this.originalLocation; }
            set
            {
                if (originalLocation != value)
                {
                    originalLocation = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info for the log
        /// </summary>
        public string Log
        {
            get { return this.log; }
            set
            {
                if (log != value)
                {
                    log = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info for the description
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set
            {
                // An unchanged description is neither written back nor announced, which avoids a
                // redundant write to the navigator item.
                if (description != value)
                {
                    this.description = value;
                    // The new text is written to the navigator item before listeners are told, so
                    // a handler that reads the item sees the saved value.
                    SaveDescription();
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info for the contact information
        /// </summary>
        public string AddInfo
        {
            get { return this.addInfo; }
            set
            {
                if (this.addInfo != value)
                {
                    this.addInfo = value;
                    if (this.ItemInfoChanged != null)
                    {
                        this.ItemInfoChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the item info for the author
        /// </summary>
        public string Author
        {
            get { return this.author; }
            set
            {
                if (author != value)
                {
                    author = value;
                    if (ItemInfoChanged != null)
                    {
                        ItemInfoChanged();
                    }
                }
            }
        }

        /// <summary>
        /// After Uninitialize clears the owner, this yields an empty string instead of throwing.
        /// </summary>
        public string FullPath => this.owner == null ? string.Empty : this.owner.FullPath;
        #endregion

        /// <summary>
        /// Updates the item info with the settings provided by the current .dsnavigator
        /// </summary>
        /// <param name="ownerItem">The active owner item</param>
        public void Update(INavigatorItemBase ownerItem)
        {
            if (ownerItem != null)
            {
                // The cast assumes every owner passed in is a NavigatorItemBaseModel; any other
                // INavigatorItemBase implementation throws InvalidCastException here.
                IDSNavigatorItem6 dsNavigatorItem6 = ((NavigatorItemBaseModel)ownerItem).NavigatorItemInterface;

                if (dsNavigatorItem6 != null)
                {
                    // Each setter raises ItemInfoChanged on its own when its value differs, so one
                    // reload can fire up to eight events before the final one below.
                    this.Path = dsNavigatorItem6.GetInfoElement(PropIteminfoPath);
                    this.Author = dsNavigatorItem6.GetInfoElement(PropIteminfoAuth);
                    this.Date = dsNavigatorItem6.GetInfoElement(PropIteminfoDate);
                    this.OriginalLocation = dsNavigatorItem6.GetInfoElement(PropIteminfoDocs);
                    // Loading a different description here also calls SaveDescription, which
                    // writes the value just read straight back to the same item.
                    this.Description = dsNavigatorItem6.GetInfoElement(PropIteminfoDesc);
                    this.Log = dsNavigatorItem6.GetInfoElement(PropIteminfoLog);
                    this.Added2Db = dsNavigatorItem6.GetInfoElement(PropIteminfoAdded2Db);
                    this.AddInfo = dsNavigatorItem6.GetInfoElement(PropIteminfoAddi);
                    // This final notification fires even when no field changed, so listeners
                    // always hear of a completed reload.
                    if (this.ItemInfoChanged != null)
                    {
                        this.ItemInfoChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the item info with the settings provided by the currently attached item.
        /// </summary>
        public void Update()
        {
            // With no owner, as after Uninitialize, the stored values are kept as they are and no
            // event is raised.
            if (owner != null)
            {
                this.Update(owner);
            }
        }

        /// <summary>
        /// Only the owner link is cleared; the cached values and event subscribers stay, and later
        /// Update and SaveDescription calls do nothing.
        /// </summary>
        public void Uninitialize()
        {
            this.owner = null;
        }

        /// <summary>
        /// Saves an item description by setting the dsnavigator item
        /// to the new value.
        /// </summary>
        public void SaveDescription()
        {
            // Save Item Description
            if ((owner != null) && (owner.NavigatorItemInterface != null))
            {
                // Only the description is ever written back; every other field is read-only
                // towards the navigator item.
                owner.NavigatorItemInterface.SetInfoElement(PropIteminfoDesc, description);
            }
        }
    }
}
