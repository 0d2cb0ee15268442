using System;
using Telerik.Windows.Controls;

namespace AutocompleteBehavior
{
    /// <summary>
    /// What the box's autocomplete behaviour calls: GetItems with the typed text, and the items
    /// come back later through ItemsReceived.
    /// </summary>
    public interface IAutocompleteProvider
    {
        event ItemsReceivedEventHandler ItemsReceived;

        /// <summary>
        /// The name of the item property whose value the box lists.
        /// </summary>
        string TextPath { get; set; }

        TextSearchMode TextSearchMode { get; set; }

        void GetItems(string text);
    }
}
