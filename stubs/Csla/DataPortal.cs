// Stand-in for CSLA .NET 3.x (DataPortal, SingleCriteria, RunLocal, Transactional), written from the SelviBex callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Transactions;
using Csla.Security;

namespace Csla
{
    /// <summary>Criteria carrying one value for business type B.</summary>
    [Serializable]
    public class SingleCriteria<B, C>
    {
        public SingleCriteria(C value)
        {
            Value = value;
        }

        public C Value { get; }
    }

    /// <summary>Marks a DataPortal_XYZ method that runs on the client; every call runs locally here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute { }

    public enum TransactionalTypes
    {
        Manual,
        TransactionScope
    }

    /// <summary>
    /// A DataPortal_XYZ method marked TransactionScope runs inside a read-committed
    /// System.Transactions.TransactionScope (Npgsql connections opened in it enlist).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransactionalAttribute : Attribute
    {
        public TransactionalAttribute(TransactionalTypes transactionType)
        {
            TransactionType = transactionType;
        }

        public TransactionalTypes TransactionType { get; }
    }

    /// <summary>
    /// Builds business objects through their non-public constructors and calls their
    /// DataPortal_XYZ method whose parameter fits the criteria (none without criteria), after
    /// checking the type's create/get/edit/delete rules against the current user.
    /// </summary>
    public static class DataPortal
    {
        private static readonly HashSet<Type> _typesWithRules = new HashSet<Type>();

        public static T Create<T>() => (T)Create(typeof(T), null);

        public static T Create<T>(object criteria) => (T)Create(typeof(T), criteria);

        public static T Fetch<T>() => Fetch<T>(null);

        /// <summary>The fetched object is marked old and clean.</summary>
        public static T Fetch<T>(object criteria)
        {
            object obj = New(typeof(T), AuthorizationRules.CanGetObject, "get");
            Call(obj, "DataPortal_Fetch", criteria);
            (obj as Core.BusinessBase)?.MarkOld();
            return (T)obj;
        }

        /// <summary>The business type is the B of a SingleCriteria, else the class the criteria class is nested in.</summary>
        public static void Delete(object criteria)
        {
            Type type = criteria.GetType();
            Delete(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(SingleCriteria<,>)
                ? type.GetGenericArguments()[0] : type.DeclaringType, criteria);
        }

        public static void Delete<T>(object criteria) => Delete(typeof(T), criteria);

        /// <summary>Runs the command's DataPortal_Execute and returns the command.</summary>
        public static T Execute<T>(T command) where T : CommandBase
        {
            Call(command, "DataPortal_Execute", null);
            return command;
        }

        /// <summary>
        /// Saves a business object: DataPortal_DeleteSelf when deleted (nothing for a new one),
        /// DataPortal_Insert when new, DataPortal_Update otherwise; the object is then old and clean
        /// (new after a delete).
        /// </summary>
        public static T Update<T>(T obj) where T : Core.BusinessBase
        {
            Type type = obj.GetType();
            if (obj.IsDeleted)
            {
                if (!obj.IsNew)
                {
                    Demand(AuthorizationRules.CanDeleteObject(type), "delete", type);
                    Call(obj, "DataPortal_DeleteSelf", null);
                }
                obj.MarkNew();
                return obj;
            }
            if (obj.IsNew)
            {
                Demand(AuthorizationRules.CanCreateObject(type), "create", type);
                Call(obj, "DataPortal_Insert", null);
            }
            else
            {
                Demand(AuthorizationRules.CanEditObject(type), "edit", type);
                Call(obj, "DataPortal_Update", null);
            }
            obj.MarkOld();
            return obj;
        }

        private static object Create(Type type, object criteria)
        {
            object obj = New(type, AuthorizationRules.CanCreateObject, "create");
            Call(obj, "DataPortal_Create", criteria);
            (obj as Core.BusinessBase)?.MarkNew();
            return obj;
        }

        private static void Delete(Type type, object criteria) =>
            Call(New(type, AuthorizationRules.CanDeleteObject, "delete"), "DataPortal_Delete", criteria);

        /// <summary>
        /// Builds the object (its constructor registers the type's rules; a static
        /// AddObjectAuthorizationRules method is run once per type) and checks the rule.
        /// </summary>
        private static object New(Type type, Func<Type, bool> allowed, string action)
        {
            lock (_typesWithRules)
                if (_typesWithRules.Add(type))
                    type.GetMethod("AddObjectAuthorizationRules", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy, null, Type.EmptyTypes, null)?.Invoke(null, null);
            object obj = Activator.CreateInstance(type, true);
            Demand(allowed(type), action, type);
            return obj;
        }

        private static void Demand(bool allowed, string action, Type type)
        {
            if (!allowed)
                throw new SecurityException("User not authorized to " + action + " " + type.Name);
        }

        private static void Call(object obj, string name, object criteria)
        {
            MethodInfo method = null;
            for (Type type = obj.GetType(); method == null && type != null; type = type.BaseType)
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && Fits(m.GetParameters(), criteria));
            if (method == null)
                throw new NotSupportedException(name + " with " + (criteria == null ? "no criteria" : criteria.GetType().Name) + " is not implemented by " + obj.GetType().Name);
            object[] args = criteria == null ? null : new[] { criteria };
            try
            {
                if (method.GetCustomAttribute<TransactionalAttribute>()?.TransactionType == TransactionalTypes.TransactionScope)
                    using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted }))
                    {
                        method.Invoke(obj, args);
                        scope.Complete();
                    }
                else
                    method.Invoke(obj, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private static bool Fits(ParameterInfo[] parameters, object criteria) =>
            criteria == null ? parameters.Length == 0 : parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(criteria);
    }
}
