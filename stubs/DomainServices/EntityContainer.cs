// Stand-in for EntityContainer, EntitySet<T> and EntitySetOperations of the RIA client library
// (System.ServiceModel.DomainServices.Client), which no registry serves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.ServiceModel.DomainServices.Client
{
    public enum EntitySetOperations
    {
        None = 0
    }

    public abstract class EntitySet
    {
        internal EntitySetOperations Operations;
    }

    /// <summary>
    /// Holds one instance for each identity; loads merge into it.
    /// </summary>
    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        private readonly List<TEntity> entities = new List<TEntity>();

        internal EntitySet(EntitySetOperations operations)
        {
            this.Operations = operations;
        }

        /// <summary>
        /// Returns the set's instance of the entity's identity, adding the entity when there is none.
        /// </summary>
        internal TEntity Merge(TEntity entity)
        {
            lock (this.entities)
            {
                object identity = entity.GetIdentity();
                TEntity existing = this.entities.Find(e => Object.Equals(e.GetIdentity(), identity));
                if (existing != null)
                {
                    return existing;
                }
                entity.entitySet = this;
                this.entities.Add(entity);
                return entity;
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            lock (this.entities)
            {
                return new List<TEntity>(this.entities).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        protected void CreateEntitySet<TEntity>(EntitySetOperations setOperations) where TEntity : Entity
        {
            this.entitySets.Add(typeof(TEntity), new EntitySet<TEntity>(setOperations));
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.entitySets[typeof(TEntity)];
        }
    }
}
