using System;
using System.ComponentModel;
using System.Linq;

namespace SelviBex.Download.Editor
{
	/// <summary>
	/// Gives the property grid a node's properties in the order of their PropertyOrder attributes
	/// (no attribute counts as 0), then by name.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
			string[] names = pdc.Cast<PropertyDescriptor>()
				.OrderBy(pd => { PropertyOrderAttribute a = pd.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute; return a == null ? 0 : a.Order; })
				.ThenBy(pd => pd.Name).Select(pd => pd.Name).ToArray();
			return pdc.Sort(names);
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
