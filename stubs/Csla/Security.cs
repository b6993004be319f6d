// Stand-in for CSLA .NET 3.x (Csla.Security), written from the SelviBex callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Csla.Core;

namespace Csla.Security
{
    [Serializable]
    public class BusinessPrincipalBase : IPrincipal
    {
        private readonly IIdentity _identity;

        protected BusinessPrincipalBase(IIdentity identity)
        {
            _identity = identity;
        }

        public virtual IIdentity Identity => _identity;

        public virtual bool IsInRole(string role) => false;
    }

    /// <summary>
    /// Instance: property write rules of one business object. Static: per-type object rules for
    /// create, get, edit and delete. An action or property with no roles registered is open to
    /// everyone; otherwise the current user must be in one of the roles.
    /// </summary>
    [Serializable]
    public class AuthorizationRules
    {
        private readonly Dictionary<IPropertyInfo, HashSet<string>> _write = new Dictionary<IPropertyInfo, HashSet<string>>();

        private static readonly Dictionary<string, HashSet<string>> _typeRules = new Dictionary<string, HashSet<string>>();

        public void AllowWrite(IPropertyInfo property, params string[] roles) => Add(_write, property, roles);

        public bool CanWriteProperty(IPropertyInfo property)
        {
            HashSet<string> roles;
            return !_write.TryGetValue(property, out roles) || Allowed(roles);
        }

        public static void AllowCreate(Type objectType, params string[] roles) => AddTypeRule(objectType, "Create", roles);
        public static void AllowGet(Type objectType, params string[] roles) => AddTypeRule(objectType, "Get", roles);
        public static void AllowEdit(Type objectType, params string[] roles) => AddTypeRule(objectType, "Edit", roles);
        public static void AllowDelete(Type objectType, params string[] roles) => AddTypeRule(objectType, "Delete", roles);

        public static bool CanCreateObject(Type objectType) => CanDo(objectType, "Create");
        public static bool CanGetObject(Type objectType) => CanDo(objectType, "Get");
        public static bool CanEditObject(Type objectType) => CanDo(objectType, "Edit");
        public static bool CanDeleteObject(Type objectType) => CanDo(objectType, "Delete");

        private static void AddTypeRule(Type objectType, string action, string[] roles)
        {
            lock (_typeRules)
                Add(_typeRules, objectType.FullName + "|" + action, roles);
        }

        private static bool CanDo(Type objectType, string action)
        {
            HashSet<string> roles;
            lock (_typeRules)
                return !_typeRules.TryGetValue(objectType.FullName + "|" + action, out roles) || Allowed(roles);
        }

        private static void Add<K>(Dictionary<K, HashSet<string>> rules, K key, string[] roles)
        {
            HashSet<string> set;
            if (!rules.TryGetValue(key, out set))
                rules[key] = set = new HashSet<string>();
            set.UnionWith(roles);
        }

        private static bool Allowed(HashSet<string> roles) => roles.Any(ApplicationContext.User.IsInRole);
    }
}
