using System.ComponentModel;

namespace torneTec.InstallationManager
{
    public static class SortDescriptionsExtensions
    {
        /// <summary>
        /// Sorts by the grouping property first (always ascending), then by sortingProperty. The
        /// direction of sortingProperty is kept, and flips when allowToggle is set and it is the
        /// current sorting again.
        /// </summary>
        public static void ConfigureSorting(this SortDescriptionCollection sortDescriptions, string sortingProperty, bool allowToggle, string currentSorting, string currentGrouping)
        {
            ListSortDirection direction = ListSortDirection.Ascending;
            foreach (SortDescription sortDescription in sortDescriptions)
            {
                if (sortDescription.PropertyName == sortingProperty)
                {
                    direction = sortDescription.Direction;
                    if (allowToggle && sortingProperty == currentSorting)
                    {
                        direction = direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    }
                }
            }
            sortDescriptions.Clear();
            if (!string.IsNullOrEmpty(currentGrouping) && currentGrouping != "None")
            {
                sortDescriptions.Add(new SortDescription(currentGrouping, ListSortDirection.Ascending));
            }
            if (!string.IsNullOrEmpty(sortingProperty) && sortingProperty != currentGrouping)
            {
                sortDescriptions.Add(new SortDescription(sortingProperty, direction));
            }
        }
    }
}
