// Stand-in for CSLA .NET 3.x (Csla.Validation), written from the SelviBex callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.Core;

namespace Csla.Validation
{
    /// <summary>Returns false when the rule is broken, after setting e.Description.</summary>
    public delegate bool RuleHandler(object target, RuleArgs e);

    [Serializable]
    public class RuleArgs
    {
        public RuleArgs(IPropertyInfo property)
        {
            Property = property;
        }

        public IPropertyInfo Property { get; }
        public string PropertyName => Property.Name;
        public string Description { get; set; }
    }

    /// <summary>The rules of one business object and the ones currently broken.</summary>
    [Serializable]
    public class ValidationRules
    {
        private readonly Core.BusinessBase _target;
        private readonly List<KeyValuePair<RuleHandler, RuleArgs>> _rules = new List<KeyValuePair<RuleHandler, RuleArgs>>();
        private readonly Dictionary<RuleArgs, string> _broken = new Dictionary<RuleArgs, string>();

        internal ValidationRules(Core.BusinessBase target)
        {
            _target = target;
        }

        public void AddRule(RuleHandler handler, RuleArgs args) => _rules.Add(new KeyValuePair<RuleHandler, RuleArgs>(handler, args));

        /// <summary>Checks every rule.</summary>
        public void CheckRules() => Check(null);

        /// <summary>Checks the rules of one property.</summary>
        internal void CheckRules(IPropertyInfo property) => Check(property);

        public bool IsValid => _broken.Count == 0;

        internal string BrokenRulesText => string.Join(Environment.NewLine, _broken.Values);

        private void Check(IPropertyInfo property)
        {
            foreach (var rule in _rules.Where(r => property == null || r.Value.Property == property))
            {
                if (rule.Key(_target, rule.Value))
                    _broken.Remove(rule.Value);
                else
                    _broken[rule.Value] = rule.Value.Description;
            }
        }
    }

    public static class CommonRules
    {
        public static bool StringRequired(object target, RuleArgs e)
        {
            e.Description = e.Property.FriendlyName + " required";
            return !string.IsNullOrEmpty(Text(target, e));
        }

        public static bool StringMaxLength(object target, RuleArgs e)
        {
            int max = ((MaxLengthRuleArgs)e).MaxLength;
            e.Description = e.Property.FriendlyName + " can not exceed " + max + " characters";
            return (Text(target, e) ?? string.Empty).Length <= max;
        }

        private static string Text(object target, RuleArgs e) => ((Core.BusinessBase)target).ReadField(e.Property) as string;

        [Serializable]
        public class MaxLengthRuleArgs : RuleArgs
        {
            public MaxLengthRuleArgs(IPropertyInfo property, int maxLength) : base(property)
            {
                MaxLength = maxLength;
            }

            public int MaxLength { get; }
        }
    }

    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }
    }
}
