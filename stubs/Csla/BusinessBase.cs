// Stand-in for CSLA .NET 3.x (Csla.BusinessBase, PropertyInfo, Csla.Core), written from the SelviBex callers.
using System;
using System.Collections.Generic;
using System.Security;
using Csla.Core;
using Csla.Security;
using Csla.Validation;

namespace Csla.Core
{
    public interface IPropertyInfo
    {
        string Name { get; }
        string FriendlyName { get; }
    }

    /// <summary>The values of a business object's registered properties.</summary>
    [Serializable]
    public class FieldDataManager
    {
        internal readonly Dictionary<IPropertyInfo, object> Values = new Dictionary<IPropertyInfo, object>();

        /// <summary>True once the property has been loaded or set.</summary>
        public bool FieldExists(IPropertyInfo property) => Values.ContainsKey(property);
    }

    /// <summary>
    /// State, managed properties and rules of an editable object. A new object is new and dirty;
    /// the data portal marks it old and clean after a fetch, insert or update.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase
    {
        private bool _isNew = true;
        private bool _isDirty = true;
        private bool _isDeleted;

        protected BusinessBase()
        {
            FieldManager = new FieldDataManager();
            ValidationRules = new ValidationRules(this);
            AuthorizationRules = new AuthorizationRules();
            AddBusinessRules();
            AddAuthorizationRules();
            AddInstanceAuthorizationRules();
        }

        protected FieldDataManager FieldManager { get; }
        protected ValidationRules ValidationRules { get; }
        protected AuthorizationRules AuthorizationRules { get; }

        public bool IsNew => _isNew;
        public virtual bool IsDirty => _isDirty;
        public bool IsDeleted => _isDeleted;
        public virtual bool IsValid => ValidationRules.IsValid;

        /// <summary>Marks the object for deletion; the next Save deletes it.</summary>
        public void Delete()
        {
            _isDeleted = true;
            _isDirty = true;
        }

        internal void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            _isDirty = true;
        }

        internal void MarkOld()
        {
            _isNew = false;
            _isDirty = false;
        }

        protected static PropertyInfo<P> RegisterProperty<P>(Type objectType, PropertyInfo<P> info) => info;

        protected P GetProperty<P>(PropertyInfo<P> property) => ReadProperty(property);

        /// <summary>
        /// Refuses a write the user's roles don't allow; a changed value marks the object dirty and
        /// rechecks the property's rules.
        /// </summary>
        protected void SetProperty<P>(PropertyInfo<P> property, P value)
        {
            if (!AuthorizationRules.CanWriteProperty(property))
                throw new SecurityException("Property set not allowed: " + property.Name);
            if (FieldManager.FieldExists(property) && Equals(ReadProperty(property), value))
                return;
            LoadProperty(property, value);
            _isDirty = true;
            ValidationRules.CheckRules(property);
        }

        protected P ReadProperty<P>(PropertyInfo<P> property)
        {
            object value;
            return FieldManager.Values.TryGetValue(property, out value) ? (P)value : property.DefaultValue;
        }

        /// <summary>Sets the value without authorization, rules or dirty marking.</summary>
        protected void LoadProperty<P>(PropertyInfo<P> property, P value) => FieldManager.Values[property] = value;

        internal object ReadField(IPropertyInfo property)
        {
            object value;
            return FieldManager.Values.TryGetValue(property, out value) ? value : null;
        }

        protected virtual void AddBusinessRules() { }
        protected virtual void AddAuthorizationRules() { }
        protected virtual void AddInstanceAuthorizationRules() { }

        protected virtual void DataPortal_Create() => ValidationRules.CheckRules();
        protected virtual void DataPortal_Insert() => throw new NotSupportedException("DataPortal_Insert is not implemented by " + GetType().Name);
        protected virtual void DataPortal_Update() => throw new NotSupportedException("DataPortal_Update is not implemented by " + GetType().Name);
        protected virtual void DataPortal_DeleteSelf() => throw new NotSupportedException("DataPortal_DeleteSelf is not implemented by " + GetType().Name);
    }
}

namespace Csla
{
    [Serializable]
    public class PropertyInfo<T> : IPropertyInfo
    {
        public PropertyInfo(string name) : this(name, name) { }

        public PropertyInfo(string name, string friendlyName)
        {
            Name = name;
            FriendlyName = friendlyName;
        }

        public string Name { get; }
        public string FriendlyName { get; }

        /// <summary>The value of a property never loaded: empty for strings.</summary>
        public T DefaultValue => typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
    }

    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
    {
        /// <summary>
        /// Sends a dirty object through the data portal (insert, update or delete) and returns it;
        /// an invalid object that is not deleted is refused.
        /// </summary>
        public virtual T Save()
        {
            if (!IsDeleted && !IsValid)
                throw new ValidationException("Object is not valid and can not be saved: " + ValidationRules.BrokenRulesText);
            return IsDirty ? DataPortal.Update((T)this) : (T)this;
        }
    }
}
