/*
 * Tests the autocomplete provider end to end against the running ProductsService program. Each
 * test subscribes through Collect, calls GetItems and waits through Next for queued results.
 * Collect turns each ItemsReceived into a sorted array of names, so the asserts don't depend on
 * the order the service returns products in.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using AutocompleteBehavior;
using AutocompleteBox.Web;
using Xunit;

namespace AutocompleteBox.Tests
{
    [Collection("ProductsService")]
    public class ProductsAutocompleteProviderTests
    {
        /// <summary>
        /// These are the expected sorted results for the prefixes used below. Roadside Repair Kit
        /// shows that matching is on the start of the name, not on a whole word.
        /// </summary>
        private static readonly string[] RoadProducts = { "Road Bike Frame", "Road Helmet", "Road Tire 700c", "Roadside Repair Kit" };
        private static readonly string[] MountainProducts = { "Mountain Bike Frame", "Mountain Bike Pedals", "Mountain Tire 29in" };

        /// <summary>
        /// Each ItemsReceived as the sorted names of its products.
        /// </summary>
        private static BlockingCollection<string[]> Collect(IAutocompleteProvider provider)
        {
            // The test thread blocks on this collection while the events are raised on the load
            // threads.
            BlockingCollection<string[]> received = new BlockingCollection<string[]>();
            provider.ItemsReceived += (sender, e) =>
                received.Add(e.Items.Cast<Product>().Select(p => p.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            return received;
        }

        private static string[] Next(BlockingCollection<string[]> received)
        {
            string[] names;
            // When no event arrives, the test fails after ProductsServiceFixture.Timeout instead
            // of blocking forever.
            Assert.True(received.TryTake(out names, ProductsServiceFixture.Timeout), "ItemsReceived was not raised.");
            return names;
        }

        [Fact]
        public void GetItems_RaisesItemsReceivedOnceWithExactlyTheProductsWhoseNamesStartWithTheText()
        {
            IAutocompleteProvider provider = new ProductsAutocompleteProvider();
            BlockingCollection<string[]> received = Collect(provider);

            // Upper case still matches, because the service compares prefixes with
            // OrdinalIgnoreCase.
            provider.GetItems("ROAD");
            Assert.Equal(RoadProducts, Next(received));

            // A second event for ROAD would come before this one.
            provider.GetItems("mou");
            Assert.Equal(MountainProducts, Next(received));
        }

        [Fact]
        public void GetItems_WithEmptyOrNullText_RaisesNothing()
        {
            IAutocompleteProvider provider = new ProductsAutocompleteProvider();
            BlockingCollection<string[]> received = Collect(provider);

            // Neither of these calls may raise an event, so the first event taken must already be
            // the one for mou.
            provider.GetItems(null);
            provider.GetItems("");
            provider.GetItems("mou");

            Assert.Equal(MountainProducts, Next(received));
        }

        [Fact]
        public void GetItems_WhileTheFirstLoadRuns_EndsWithTheSecondTextsProducts()
        {
            IAutocompleteProvider provider = new ProductsAutocompleteProvider();
            BlockingCollection<string[]> received = Collect(provider);

            provider.GetItems("mou");
            provider.GetItems("road");

            // The mou load may or may not raise its event before road's. If it does, that result
            // is skipped, and the next one must be road's.
            string[] names = Next(received);
            if (names.SequenceEqual(MountainProducts))
            {
                names = Next(received);
            }
            Assert.Equal(RoadProducts, names);
        }

        [Fact]
        public void GetItems_WhenTheServiceCantBeReached_RaisesNothing()
        {
            string hostPage = Environment.GetEnvironmentVariable("HOST_PAGE_URI");
            IAutocompleteProvider provider;
            try
            {
                // FreePort gives a port that nothing listens on, so the provider built here points
                // at an unreachable service. Restoring the variable in finally keeps the fixture's
                // address for the other tests.
                Environment.SetEnvironmentVariable("HOST_PAGE_URI", "http://127.0.0.1:" + ProductsServiceFixture.FreePort() + "/");
                provider = new ProductsAutocompleteProvider();
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOST_PAGE_URI", hostPage);
            }
            BlockingCollection<string[]> received = Collect(provider);

            provider.GetItems("road");

            string[] names;
            // A failed load must raise nothing; three seconds is the window allowed for a stray
            // event.
            Assert.False(received.TryTake(out names, TimeSpan.FromSeconds(3)));
        }
    }
}
