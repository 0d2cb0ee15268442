/*
 * Tests ProductsContext against the ProductsService program. Loads are awaited with
 * WaitForCompleted, and then the entity set, the load results and the Product setters are checked.
 * The last two tests build Products directly, outside any entity set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using AutocompleteBox.Web;
using Xunit;

namespace AutocompleteBox.Tests
{
    [Collection("ProductsService")]
    public class ProductsContextTests
    {
        [Fact]
        public void LoadingGetProducts_FillsProductsWithEveryProduct_AndLoadingAgainAddsNoDuplicate()
        {
            ProductsContext context = new ProductsContext();

            // The service answers with 13 products whose ProductIDs are 1 to 13.
            LoadOperation first = ProductsServiceFixture.WaitForCompleted(context.Load(context.GetProductsQuery()));
            Assert.False(first.HasError);
            Assert.Equal(13, context.Products.Count());
            Assert.Equal(Enumerable.Range(1, 13), context.Products.Select(p => p.ProductID).OrderBy(id => id));

            // EntitySet.Merge returns the instance it already holds for each identity, so a second
            // load adds nothing and hands back the same objects.
            LoadOperation second = ProductsServiceFixture.WaitForCompleted(context.Load(context.GetProductsQuery()));
            Assert.False(second.HasError);
            Assert.Equal(13, context.Products.Count());
            Assert.Equal(first.Entities, second.Entities);
            Assert.All(second.Entities, e => Assert.Contains(e, context.Products));
        }

        [Fact]
        public void LoadedProduct_RefusesAnEdit()
        {
            ProductsContext context = new ProductsContext();
            ProductsServiceFixture.WaitForCompleted(context.Load(context.GetProductsByTextQuery("Water")));
            Product product = context.Products.Single();

            // RaiseDataMemberChanging throws because the loaded product belongs to a set that
            // allows no operations, and the name must stay unchanged afterwards.
            Assert.Throws<InvalidOperationException>(() => product.Name = "Water Bottle 1l");
            Assert.Equal("Water Bottle", product.Name);
        }

        [Fact]
        public void ProductSetter_RefusesAnInvalidValue_AndKeepsTheOldValue()
        {
            // Outside a set, edits are allowed, so only validation can refuse them.
            Product product = new Product { Class = "H", Name = "Bell" };

            // A refused value throws before the field changes, as the asserts below check.
            Assert.Throws<ValidationException>(() => product.Class = "HLX");
            Assert.Throws<ValidationException>(() => product.Name = "");

            Assert.Equal("H", product.Class);
            Assert.Equal("Bell", product.Name);
        }

        [Fact]
        public void ProductSetter_WithAnEqualValue_RaisesNoPropertyChanged()
        {
            Product product = new Product { Name = "Bell" };
            int changes = 0;
            product.PropertyChanged += delegate { changes++; };

            // Setting the value the property already holds raises nothing; a real change raises
            // once.
            product.Name = "Bell";
            Assert.Equal(0, changes);
            product.Name = "Horn";
            Assert.Equal(1, changes);
        }
    }
}
