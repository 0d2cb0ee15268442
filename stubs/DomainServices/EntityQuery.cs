// Stand-in for EntityQuery<T> of the RIA client library (System.ServiceModel.DomainServices.Client),
// which no registry serves: the named query operation and its parameters.
using System;
using System.Collections.Generic;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class EntityQuery
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
        {
            this.QueryName = queryName;
            this.Parameters = parameters;
        }

        public string QueryName { get; private set; }

        /// <summary>
        /// Null when the operation takes no parameters.
        /// </summary>
        public IDictionary<string, object> Parameters { get; private set; }

        public abstract Type EntityType { get; }
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
            : base(queryName, parameters)
        {
        }

        public override Type EntityType
        {
            get { return typeof(TEntity); }
        }
    }
}
