using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SelviBex.Download.Editor.CodeEditor
{
	/// <summary>
	/// Builds CodeForm's completion tree from a type's public members by reflection. Property
	/// nodes are tagged MemberTypes.Property; method nodes carry their parameter list as text,
	/// which CodeForm shows as the parameter tip. Members marked EditorBrowsable Never are left out.
	/// </summary>
	public class CodeEditor
	{
		/// <summary>
		/// Adds a node per property of type. With recursive, a property whose type (or, given
		/// instance, whose value's type) comes from the same assembly gets its own properties below
		/// it, one level deep.
		/// </summary>
		public static void SetPropertyNode(TreeNode tn, Type type, object instance, bool recursive)
		{
			foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(Visible))
			{
				TreeNode node = tn.Nodes.Add(pi.Name);
				node.Tag = MemberTypes.Property;
				Type t = MemberType(pi, instance);
				if (recursive && t.Assembly == type.Assembly)
					SetPropertyNode(node, t, null, false);
			}
		}

		/// <summary>
		/// Adds a node per method of type (not those of object, nor property accessors). With
		/// recursive, the property nodes already under tn whose type comes from the same assembly
		/// get their type's methods too.
		/// </summary>
		public static void InitMethod(TreeNode tn, Type type, bool recursive)
		{
			foreach (MethodInfo mi in type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(Visible))
			{
				if (mi.IsSpecialName || mi.DeclaringType == typeof(object))
					continue;
				tn.Nodes.Add(mi.Name).Tag = string.Join(", ", mi.GetParameters().Select(p => p.ParameterType + " " + p.Name).ToArray());
			}
			if (!recursive)
				return;
			foreach (TreeNode node in tn.Nodes)
			{
				PropertyInfo pi = node.Tag is MemberTypes ? type.GetProperty(node.Text) : null;
				if (pi != null && pi.PropertyType.Assembly == type.Assembly)
					InitMethod(node, pi.PropertyType, false);
			}
		}

		static Type MemberType(PropertyInfo pi, object instance)
		{
			object value = instance == null || pi.GetIndexParameters().Length > 0 ? null : pi.GetValue(instance, null);
			return value != null ? value.GetType() : pi.PropertyType;
		}

		static bool Visible(MemberInfo mi)
		{
			EditorBrowsableAttribute a = (EditorBrowsableAttribute)Attribute.GetCustomAttribute(mi, typeof(EditorBrowsableAttribute));
			return a == null || a.State != EditorBrowsableState.Never;
		}
	}

	/// <summary>
	/// One entry of the completion list: its text and the tree node's tag.
	/// </summary>
	public class MemberItem
	{
		public string DisplayText { get; set; }
		public object Tag { get; set; }
	}

	/// <summary>
	/// A referenced assembly: from its display name ("Name, Version=..., Culture=...,
	/// PublicKeyToken=...") or, for an assembly file, its file name and path.
	/// </summary>
	public class DomAssemblyName
	{
		public DomAssemblyName(string fullName)
		{
			AssemblyName an = new AssemblyName(fullName);
			FullName = fullName;
			ShortName = an.Name;
			Version = an.Version == null ? string.Empty : an.Version.ToString();
		}

		public DomAssemblyName(string shortName, string version, string fullName)
		{
			ShortName = shortName;
			Version = version;
			FullName = fullName;
		}

		public string ShortName { get; private set; }
		public string Version { get; private set; }
		public string FullName { get; private set; }
	}
}
