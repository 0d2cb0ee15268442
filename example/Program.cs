using System;
using AutocompleteBehavior;

namespace AutocompleteBox.Example
{
    /// <summary>
    /// Does the box's part: hands each line typed on standard input to the provider and lists what
    /// comes back, one item a line, as the box's drop-down would.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            IAutocompleteProvider provider = new ProductsAutocompleteProvider();
            provider.TextPath = "Name";
            provider.ItemsReceived += delegate(object sender, ItemsReceivedEventArgs e)
            {
                lock (provider)
                {
                    foreach (object item in e.Items)
                    {
                        Console.WriteLine(item.GetType().GetProperty(provider.TextPath).GetValue(item, null));
                    }
                }
            };

            string text;
            while ((text = Console.ReadLine()) != null)
            {
                provider.GetItems(text);
            }
            // The loads run on foreground threads, so the process ends once they have raised their
            // results.
        }
    }
}
