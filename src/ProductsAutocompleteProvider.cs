/*
 * Supplies autocomplete suggestions: GetItems loads products matching the typed text through one
 * shared ProductsContext and hands each successful load's entities to ItemsReceived subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel.DomainServices.Client;
using Telerik.Windows.Controls;
using AutocompleteBehavior;
using AutocompleteBox.Web;

namespace AutocompleteBox
{
    public class ProductsAutocompleteProvider:IAutocompleteProvider
    {
        /// <summary>
        /// Shared across calls, so IsLoading reflects loads started by earlier keystrokes.
        /// </summary>
        private ProductsContext context = new ProductsContext();

        public event AutocompleteBehavior.ItemsReceivedEventHandler ItemsReceived;

        public string TextPath { get; set; }
        public TextSearchMode TextSearchMode { get; set; }

        public void GetItems(string text) {
            // Null or empty text starts no load and raises no event.
            if (String.IsNullOrEmpty(text))
                return;

            if (context.IsLoading) {
                // Declared null first so the handler can detach itself. The entities of its own
                // load are dropped; on success GetItems runs again with the same text, and a
                // failed or cancelled load ends silently.
                EventHandler retry = null;
                retry = delegate(object s, EventArgs e) {
                    (s as LoadOperation).Completed -= retry;
                    if (!(s as LoadOperation).HasError && !(s as LoadOperation).IsCanceled)
                        GetItems(text);
                };

                context.Load(context.GetProductsByTextQuery(text)).Completed += retry;
            }
            else {
                EventHandler getValues = null;
                getValues = delegate(object s, EventArgs e) {
                    (s as LoadOperation).Completed -= getValues;
                    if (!(s as LoadOperation).HasError && !(s as LoadOperation).IsCanceled)
                        OnItemsReceived((s as LoadOperation).Entities);
                };

                context.Load(context.GetProductsByTextQuery(text)).Completed += getValues;
            }

        }

        protected virtual void OnItemsReceived(IEnumerable<Entity> results) {
            // With no subscribers the results are discarded.
            if (ItemsReceived != null) {
                ItemsReceived(this, new ItemsReceivedEventArgs(results));
            }
        }
    }
}
