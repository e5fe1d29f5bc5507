namespace torneTec.ProjectExperimentControls.Interfaces
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using torneTec.Common.Types.Utilities;
    using System.ComponentModel;

    /// <summary>
    /// Event delegate.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The event argument</param>
    public delegate void ItemInfoChangedEventHandler();

    /// <summary>
    /// Describes the item info.
    /// </summary>
    public interface IItemInfo
    {
        /// <summary>
        /// Occurs when [item info changed].
        /// </summary>
        event ItemInfoChangedEventHandler ItemInfoChanged;

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        string Date { get; set; }

        /// <summary>
        /// Gets or sets the Added2Db value.
        /// </summary>
        /// <value>The Added2Db value.</value>
        string Added2Db { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        string Path { get; set; }

        /// <summary>
        /// Gets or sets the original location.
        /// </summary>
        /// <value>The original location.</value>
        string OriginalLocation { get; set; }

        /// <summary>Gets or sets the log.</summary>
        /// <value>The log.</value>
        string Log { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the addinfo.
        /// </summary>
        /// <value>The addinfo.</value>
        string AddInfo { get; set; }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        string Author { get; set; }

        /// <summary>
        /// Gets the full path.
        /// </summary>
        /// <value>The full path.</value>
        string FullPath { get; }

        /// <summary>
        /// Call this function to perform Data binding two-way mode
        /// </summary>
        void SaveDescription();

        /// <summary>
        /// Updates the itemInfo and sets the path
        /// </summary>
        /// <param name="ownerItem">The navigator item.</param>
        void Update(INavigatorItemBase ownerItem);

        /// <summary>
        /// Updates the ItemInfo
        /// </summary>
        void Update();

        /// <summary>
        /// Unitializes the instance
        /// </summary>
        void Uninitialize();
    }
}
