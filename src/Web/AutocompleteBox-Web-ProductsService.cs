/*
 * Client-side data classes for the products domain service. Product mirrors one product record.
 * Each of its setters compares the new value with the stored one and, only when they differ,
 * validates the value against the member's attributes and raises change notifications.
 * ProductsContext turns the GetProducts and GetProductsByText operations into EntityQuery objects.
 * Loading such a query sends the call through a WebDomainClient over IProductsServiceContract, and
 * the returned products land in the single Products set built by the nested entity container,
 * which allows no client add, edit or remove. GetIdentity supplies the key that set uses to tell
 * products apart.
 */
namespace AutocompleteBox.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Runtime.Serialization;

    /// <summary>
    /// The contract namespace and the DataMember properties are what the serializer matches against
    /// the service's messages when products are read.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/AutocompleteBox.Web")]
    public sealed class Product : Entity
    {
        /// <summary>
        /// These backing fields are written only through the property setters below; reading them
        /// raises no notification.
        /// </summary>
        private string _class;
        private string _color;
        private int _daysToManufacture;
        private DateTime? _discontinuedDate;
        private bool _finishedGoodsFlag;
        private decimal _listPrice;
        private bool _makeFlag;
        private DateTime _modifiedDate;
        private string _name;
        private int _productID;
        private string _productLine;
        private int? _productModelID;
        private string _productNumber;
        private int? _productSubcategoryID;
        private short _reorderPoint;
        private Guid _rowguid;
        private short _safetyStockLevel;
        private DateTime? _sellEndDate;
        private DateTime _sellStartDate;
        private string _size;
        private string _sizeUnitMeasureCode;
        private decimal _standardCost;
        private string _style;
        private decimal? _weight;
        private string _weightUnitMeasureCode;

        /// <summary>
        /// StringLength(2) is checked by ValidateProperty in the setter: "AB" fits the limit, "ABC"
        /// exceeds it.
        /// </summary>
        [StringLength(2)]
        [DataMember()]
        public string Class
        {
            get
            {
                return this._class;
            }
            set
            {
                // String != compares content, so assigning an equal string skips validation and
                // raises no notifications.
                if ((this._class != value))
                {
                    // The changing call runs while the field still holds the old value, and the
                    // matching changed call follows the assignment.
                    this.RaiseDataMemberChanging("Class");
                    // Validation sits before the assignment, so the value is checked against this
                    // property's attributes before it is stored.
                    this.ValidateProperty("Class", value);
                    this._class = value;
                    this.RaiseDataMemberChanged("Class");
                }
            }
        }

        /// <summary>
        /// StringLength(15): a 15-character color fits, a 16-character one exceeds the limit.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string Color
        {
            get
            {
                return this._color;
            }
            set
            {
                if ((this._color != value))
                {
                    this.RaiseDataMemberChanging("Color");
                    this.ValidateProperty("Color", value);
                    this._color = value;
                    this.RaiseDataMemberChanged("Color");
                }
            }
        }

        [DataMember()]
        public int DaysToManufacture
        {
            get
            {
                return this._daysToManufacture;
            }
            set
            {
                if ((this._daysToManufacture != value))
                {
                    this.RaiseDataMemberChanging("DaysToManufacture");
                    this.ValidateProperty("DaysToManufacture", value);
                    this._daysToManufacture = value;
                    this.RaiseDataMemberChanged("DaysToManufacture");
                }
            }
        }

        /// <summary>
        /// Nullable comparison is lifted: null to null counts as unchanged, while null to a date,
        /// or a date to null, counts as a change and is notified.
        /// </summary>
        [DataMember()]
        public DateTime? DiscontinuedDate
        {
            get
            {
                return this._discontinuedDate;
            }
            set
            {
                if ((this._discontinuedDate != value))
                {
                    this.RaiseDataMemberChanging("DiscontinuedDate");
                    this.ValidateProperty("DiscontinuedDate", value);
                    this._discontinuedDate = value;
                    this.RaiseDataMemberChanged("DiscontinuedDate");
                }
            }
        }

        /// <summary>
        /// For a bool, only a true/false flip passes the comparison, so setting the same value
        /// twice notifies once.
        /// </summary>
        [DataMember()]
        public bool FinishedGoodsFlag
        {
            get
            {
                return this._finishedGoodsFlag;
            }
            set
            {
                if ((this._finishedGoodsFlag != value))
                {
                    this.RaiseDataMemberChanging("FinishedGoodsFlag");
                    this.ValidateProperty("FinishedGoodsFlag", value);
                    this._finishedGoodsFlag = value;
                    this.RaiseDataMemberChanged("FinishedGoodsFlag");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so setting 10.00 over a stored 10.0 counts as no change
        /// and the stored 10.0 keeps its scale.
        /// </summary>
        [DataMember()]
        public decimal ListPrice
        {
            get
            {
                return this._listPrice;
            }
            set
            {
                if ((this._listPrice != value))
                {
                    this.RaiseDataMemberChanging("ListPrice");
                    this.ValidateProperty("ListPrice", value);
                    this._listPrice = value;
                    this.RaiseDataMemberChanged("ListPrice");
                }
            }
        }

        [DataMember()]
        public bool MakeFlag
        {
            get
            {
                return this._makeFlag;
            }
            set
            {
                if ((this._makeFlag != value))
                {
                    this.RaiseDataMemberChanging("MakeFlag");
                    this.ValidateProperty("MakeFlag", value);
                    this._makeFlag = value;
                    this.RaiseDataMemberChanged("MakeFlag");
                }
            }
        }

        /// <summary>
        /// DateTime != compares ticks and ignores Kind, so a Local and a Utc value with the same
        /// ticks count as equal and no change is raised.
        /// </summary>
        [DataMember()]
        public DateTime ModifiedDate
        {
            get
            {
                return this._modifiedDate;
            }
            set
            {
                if ((this._modifiedDate != value))
                {
                    this.RaiseDataMemberChanging("ModifiedDate");
                    this.ValidateProperty("ModifiedDate", value);
                    this._modifiedDate = value;
                    this.RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }

        /// <summary>
        /// Required and StringLength(50) both apply: null or an empty string fails Required, and a
        /// 51-character name exceeds the length.
        /// </summary>
        [Required()]
        [StringLength(50)]
        [DataMember()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.RaiseDataMemberChanging("Name");
                    this.ValidateProperty("Name", value);
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                }
            }
        }

        /// <summary>
        /// Key of the entity, also returned by GetIdentity. Editable(false, AllowInitialValue=true)
        /// permits setting the initial value but not later edits, and RoundtripOriginal sends the
        /// original value back with changes.
        /// </summary>
        [Key()]
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                // This setter raises only PropertyChanged, with no data-member changing and
                // changed pair around the assignment.
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }

        /// <summary>
        /// StringLength(2) applies as for Class: a two-character line code fits, three characters
        /// exceed it.
        /// </summary>
        [StringLength(2)]
        [DataMember()]
        public string ProductLine
        {
            get
            {
                return this._productLine;
            }
            set
            {
                if ((this._productLine != value))
                {
                    this.RaiseDataMemberChanging("ProductLine");
                    this.ValidateProperty("ProductLine", value);
                    this._productLine = value;
                    this.RaiseDataMemberChanged("ProductLine");
                }
            }
        }

        /// <summary>
        /// int? comparison is lifted: going from null to 0 counts as a change, since null and 0 are
        /// not equal.
        /// </summary>
        [DataMember()]
        public int? ProductModelID
        {
            get
            {
                return this._productModelID;
            }
            set
            {
                if ((this._productModelID != value))
                {
                    this.RaiseDataMemberChanging("ProductModelID");
                    this.ValidateProperty("ProductModelID", value);
                    this._productModelID = value;
                    this.RaiseDataMemberChanged("ProductModelID");
                }
            }
        }

        /// <summary>
        /// Required plus StringLength(25): a 25-character number fits, 26 characters exceed the
        /// limit, and null or empty fails Required.
        /// </summary>
        [Required()]
        [DataMember()]
        [StringLength(25)]
        public string ProductNumber
        {
            get
            {
                return this._productNumber;
            }
            set
            {
                if ((this._productNumber != value))
                {
                    this.RaiseDataMemberChanging("ProductNumber");
                    this.ValidateProperty("ProductNumber", value);
                    this._productNumber = value;
                    this.RaiseDataMemberChanged("ProductNumber");
                }
            }
        }

        [DataMember()]
        public int? ProductSubcategoryID
        {
            get
            {
                return this._productSubcategoryID;
            }
            set
            {
                if ((this._productSubcategoryID != value))
                {
                    this.RaiseDataMemberChanging("ProductSubcategoryID");
                    this.ValidateProperty("ProductSubcategoryID", value);
                    this._productSubcategoryID = value;
                    this.RaiseDataMemberChanged("ProductSubcategoryID");
                }
            }
        }

        [DataMember()]
        public short ReorderPoint
        {
            get
            {
                return this._reorderPoint;
            }
            set
            {
                if ((this._reorderPoint != value))
                {
                    this.RaiseDataMemberChanging("ReorderPoint");
                    this.ValidateProperty("ReorderPoint", value);
                    this._reorderPoint = value;
                    this.RaiseDataMemberChanged("ReorderPoint");
                }
            }
        }

        /// <summary>
        /// The name string passed to the notification and validation calls matches the property
        /// name exactly, lowercase included, so the member can be found by that name.
        /// </summary>
        [DataMember()]
        public Guid rowguid
        {
            get
            {
                return this._rowguid;
            }
            set
            {
                if ((this._rowguid != value))
                {
                    this.RaiseDataMemberChanging("rowguid");
                    this.ValidateProperty("rowguid", value);
                    this._rowguid = value;
                    this.RaiseDataMemberChanged("rowguid");
                }
            }
        }

        [DataMember()]
        public short SafetyStockLevel
        {
            get
            {
                return this._safetyStockLevel;
            }
            set
            {
                if ((this._safetyStockLevel != value))
                {
                    this.RaiseDataMemberChanging("SafetyStockLevel");
                    this.ValidateProperty("SafetyStockLevel", value);
                    this._safetyStockLevel = value;
                    this.RaiseDataMemberChanged("SafetyStockLevel");
                }
            }
        }

        /// <summary>
        /// Lifted comparison as for DiscontinuedDate; this date is validated on its own, with no
        /// check against SellStartDate in this setter.
        /// </summary>
        [DataMember()]
        public DateTime? SellEndDate
        {
            get
            {
                return this._sellEndDate;
            }
            set
            {
                if ((this._sellEndDate != value))
                {
                    this.RaiseDataMemberChanging("SellEndDate");
                    this.ValidateProperty("SellEndDate", value);
                    this._sellEndDate = value;
                    this.RaiseDataMemberChanged("SellEndDate");
                }
            }
        }

        [DataMember()]
        public DateTime SellStartDate
        {
            get
            {
                return this._sellStartDate;
            }
            set
            {
                if ((this._sellStartDate != value))
                {
                    this.RaiseDataMemberChanging("SellStartDate");
                    this.ValidateProperty("SellStartDate", value);
                    this._sellStartDate = value;
                    this.RaiseDataMemberChanged("SellStartDate");
                }
            }
        }

        /// <summary>
        /// StringLength(5): "XL" fits, while a six-character size exceeds the limit.
        /// </summary>
        [StringLength(5)]
        [DataMember()]
        public string Size
        {
            get
            {
                return this._size;
            }
            set
            {
                if ((this._size != value))
                {
                    this.RaiseDataMemberChanging("Size");
                    this.ValidateProperty("Size", value);
                    this._size = value;
                    this.RaiseDataMemberChanged("Size");
                }
            }
        }

        /// <summary>
        /// StringLength(3) caps this code at three characters; null passes the length check.
        /// </summary>
        [DataMember()]
        [StringLength(3)]
        public string SizeUnitMeasureCode
        {
            get
            {
                return this._sizeUnitMeasureCode;
            }
            set
            {
                if ((this._sizeUnitMeasureCode != value))
                {
                    this.RaiseDataMemberChanging("SizeUnitMeasureCode");
                    this.ValidateProperty("SizeUnitMeasureCode", value);
                    this._sizeUnitMeasureCode = value;
                    this.RaiseDataMemberChanged("SizeUnitMeasureCode");
                }
            }
        }

        [DataMember()]
        public decimal StandardCost
        {
            get
            {
                return this._standardCost;
            }
            set
            {
                if ((this._standardCost != value))
                {
                    this.RaiseDataMemberChanging("StandardCost");
                    this.ValidateProperty("StandardCost", value);
                    this._standardCost = value;
                    this.RaiseDataMemberChanged("StandardCost");
                }
            }
        }

        /// <summary>
        /// StringLength(2) limits the style code to two characters.
        /// </summary>
        [StringLength(2)]
        [DataMember()]
        public string Style
        {
            get
            {
                return this._style;
            }
            set
            {
                if ((this._style != value))
                {
                    this.RaiseDataMemberChanging("Style");
                    this.ValidateProperty("Style", value);
                    this._style = value;
                    this.RaiseDataMemberChanged("Style");
                }
            }
        }

        /// <summary>
        /// Lifted decimal comparison: null and 0 differ, but 2.5 and 2.50 are equal and raise no
        /// change.
        /// </summary>
        [DataMember()]
        public decimal? Weight
        {
            get
            {
                return this._weight;
            }
            set
            {
                if ((this._weight != value))
                {
                    this.RaiseDataMemberChanging("Weight");
                    this.ValidateProperty("Weight", value);
                    this._weight = value;
                    this.RaiseDataMemberChanged("Weight");
                }
            }
        }

        /// <summary>
        /// StringLength(3) applies here as for SizeUnitMeasureCode.
        /// </summary>
        [StringLength(3)]
        [DataMember()]
        public string WeightUnitMeasureCode
        {
            get
            {
                return this._weightUnitMeasureCode;
            }
            set
            {
                if ((this._weightUnitMeasureCode != value))
                {
                    this.RaiseDataMemberChanging("WeightUnitMeasureCode");
                    this.ValidateProperty("WeightUnitMeasureCode", value);
                    this._weightUnitMeasureCode = value;
                    this.RaiseDataMemberChanged("WeightUnitMeasureCode");
                }
            }
        }

        /// <summary>
        /// Identity is the key alone, returned boxed: two Product instances both holding ProductID
        /// 7 have identity 7 and count as the same entity in the set.
        /// </summary>
        public override object GetIdentity()
        {
            return this._productID;
        }
    }

    /// <summary>
    /// Represents the DomainContext corresponding to the 'ProductsService' DomainService.
    /// </summary>
    public sealed class ProductsContext : DomainContext
    {
        /// <summary>
        /// The relative URI names only the service file, so the absolute address depends on where
        /// the application is hosted. This constructor and the Uri constructor both chain into the
        /// DomainClient overload.
        /// </summary>
        public ProductsContext() : 
                this(new WebDomainClient<IProductsServiceContract>(new Uri("AutocompleteBox-Web-ProductsService.svc", UriKind.Relative)))
        {
        }

        public ProductsContext(Uri serviceUri) : 
                this(new WebDomainClient<IProductsServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// The domain client given here carries every load this context issues.
        /// </summary>
        public ProductsContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Returns the one Product set created by ProductsContextEntityContainer; products loaded
        /// by any query are cached there.
        /// </summary>
        public EntitySet<Product> Products
        {
            get
            {
                return this.EntityContainer.GetEntitySet<Product>();
            }
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> query for the 'GetProducts' operation.
        /// </summary>
        public EntityQuery<Product> GetProductsQuery()
        {
            // ValidateMethod receives the query method name and its parameters, none here, before
            // the query is built.
            this.ValidateMethod("GetProductsQuery", null);
            // The arguments are the operation name, the parameters, whether it has side effects
            // and whether it is composable. False lets the call go out as a GET, which matches
            // WebGet on the contract. True lets callers add filtering, ordering or paging before
            // loading.
            return base.CreateQuery<Product>("GetProducts", null, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> query for the 'GetProductsByText' operation.
        /// </summary>
        public EntityQuery<Product> GetProductsByTextQuery(string text)
        {
            // Parameter keys must equal the contract's parameter names: typing "bike" yields
            // {"text": "bike"}, matching the text argument of BeginGetProductsByText.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("text", text);
            this.ValidateMethod("GetProductsByTextQuery", parameters);
            return base.CreateQuery<Product>("GetProductsByText", parameters, false, true);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override EntityContainer CreateEntityContainer()
        {
            // The base DomainContext calls this to build its container, which fixes the entity
            // sets this context exposes.
            return new ProductsContextEntityContainer();
        }

        /// <summary>
        /// Service Contract for the 'ProductsService' DomainService
        /// </summary>
        [ServiceContract()]
        public interface IProductsServiceContract
        {
            /// <summary>
            /// Each operation is a Begin/End pair in the async pattern. End returns the QueryResult
            /// holding the products, and errors are described by DomainServiceFault.
            /// </summary>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/ProductsService/GetProducts", ReplyAction="http://tempuri.org/ProductsService/GetProductsResponse")]
            [WebGet()]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/ProductsService/GetProductsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProducts(AsyncCallback callback, object asyncState);

            QueryResult<Product> EndGetProducts(System.IAsyncResult result);

            /// <summary>
            /// The Begin method's text parameter carries the search text given to
            /// GetProductsByTextQuery.
            /// </summary>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/ProductsService/GetProductsByText", ReplyAction="http://tempuri.org/ProductsService/GetProductsByTextResponse")]
            [WebGet()]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/ProductsService/GetProductsByTextDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProductsByText(string text, AsyncCallback callback, object asyncState);

            QueryResult<Product> EndGetProductsByText(System.IAsyncResult result);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal sealed class ProductsContextEntityContainer : EntityContainer
        {
            public ProductsContextEntityContainer()
            {
                // EntitySetOperations.None permits no add, edit or remove through this set, so it
                // holds only products loaded from the service.
                this.CreateEntitySet<Product>(EntitySetOperations.None);
            }
        }
    }
}
