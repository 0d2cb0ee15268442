using System;
using System.Collections;

namespace AutocompleteBehavior
{
    public delegate void ItemsReceivedEventHandler(object sender, ItemsReceivedEventArgs e);

    public class ItemsReceivedEventArgs : EventArgs
    {
        public ItemsReceivedEventArgs(IEnumerable items)
        {
            this.Items = items;
        }

        /// <summary>
        /// The received items, for the box to list.
        /// </summary>
        public IEnumerable Items { get; private set; }
    }
}
