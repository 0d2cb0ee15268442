// Stand-in for DomainContext and LoadOperation of the RIA client library
// (System.ServiceModel.DomainServices.Client), which no registry serves: builds queries, runs each
// load on a foreground thread of its own and merges the results into the entity container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;
        private readonly object sync = new object();
        private EntityContainer entityContainer;
        private int loadCount;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        public EntityContainer EntityContainer
        {
            get
            {
                lock (this.sync)
                {
                    if (this.entityContainer == null)
                    {
                        this.entityContainer = this.CreateEntityContainer();
                    }
                    return this.entityContainer;
                }
            }
        }

        /// <summary>
        /// True while any load is outstanding; a load counts as ended before it raises Completed.
        /// </summary>
        public bool IsLoading
        {
            get { return Volatile.Read(ref this.loadCount) > 0; }
        }

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>
        /// Throws unless the context has a public method of that name whose parameter names are the
        /// given keys (null: no parameters).
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            ICollection<string> names = parameters != null ? parameters.Keys : (ICollection<string>)new string[0];
            foreach (MethodInfo method in this.GetType().GetMethods())
            {
                ParameterInfo[] methodParameters = method.GetParameters();
                if (method.Name == methodName && methodParameters.Length == names.Count && methodParameters.All(p => names.Contains(p.Name)))
                {
                    return;
                }
            }
            throw new MissingMethodException(this.GetType().Name, methodName);
        }

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, parameters);
        }

        /// <summary>
        /// Returns at once; the query runs through the DomainClient on a foreground thread, so a
        /// process whose Main has returned still finishes its loads.
        /// </summary>
        public LoadOperation Load<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity
        {
            EntitySet<TEntity> entitySet = this.EntityContainer.GetEntitySet<TEntity>();
            LoadOperation operation = new LoadOperation();
            Interlocked.Increment(ref this.loadCount);
            Thread thread = new Thread(delegate()
            {
                List<Entity> entities = new List<Entity>();
                try
                {
                    foreach (Entity entity in this.domainClient.Query(query))
                    {
                        TEntity merged = entitySet.Merge((TEntity)entity);
                        if (!entities.Contains(merged))
                        {
                            entities.Add(merged);
                        }
                    }
                }
                catch (Exception)
                {
                    entities = null;
                }
                Interlocked.Decrement(ref this.loadCount);
                operation.Complete(entities);
            });
            thread.Start();
            return operation;
        }
    }

    public sealed class LoadOperation
    {
        private readonly object sync = new object();
        private EventHandler completed;
        private bool ended;

        internal LoadOperation()
        {
        }

        /// <summary>
        /// Raised once when the load ends; a handler added after that runs at once, so one added
        /// right after Load returns is never missed.
        /// </summary>
        public event EventHandler Completed
        {
            add
            {
                lock (this.sync)
                {
                    if (!this.ended)
                    {
                        this.completed += value;
                        return;
                    }
                }
                value(this, EventArgs.Empty);
            }
            remove
            {
                lock (this.sync)
                {
                    this.completed -= value;
                }
            }
        }

        /// <summary>
        /// True when the load failed.
        /// </summary>
        public bool HasError { get; private set; }

        /// <summary>
        /// Always false: no caller cancels a load, so this stand-in has no Cancel.
        /// </summary>
        public bool IsCanceled
        {
            get { return false; }
        }

        /// <summary>
        /// The entity set's own instances of what the load returned; empty when it failed.
        /// </summary>
        public IEnumerable<Entity> Entities { get; private set; }

        internal void Complete(List<Entity> entities)
        {
            EventHandler handler;
            lock (this.sync)
            {
                this.HasError = entities == null;
                this.Entities = entities ?? new List<Entity>();
                this.ended = true;
                handler = this.completed;
                this.completed = null;
            }
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
