// Stand-in for System.ServiceModel.DomainServices.Client.Entity of the RIA client library, which
// no registry serves: property validation, change notification and the read-only set check.
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>
    /// Entities arrive through DataContractSerializer, which runs no constructor, so every field
    /// here starts from its default value.
    /// </summary>
    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        internal EntitySet entitySet;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Throws ValidationException when the value breaks one of the property's validation
        /// attributes.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            ValidationContext context = new ValidationContext(this, null, null);
            context.MemberName = propertyName;
            Validator.ValidateProperty(value, context);
        }

        /// <summary>
        /// An entity in a set that allows no operations can't be edited.
        /// </summary>
        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.entitySet != null && this.entitySet.Operations == EntitySetOperations.None)
            {
                throw new InvalidOperationException(GetType().Name + " is read-only: " + propertyName + " can't be edited.");
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual object GetIdentity()
        {
            return null;
        }
    }
}
