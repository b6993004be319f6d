// Stands in for System.Management (WMI), which does not exist here and whose Mono build throws
// NotImplementedException. Written from its callers (MDIParent.GetCupId): the Win32_Processor class,
// its instances and their ProcessorId, read from /proc/cpuinfo.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>A WMI class; only Win32_Processor is known here.</summary>
    public class ManagementClass : IDisposable
    {
        // The CPUID leaf 1 EDX feature bits, by the names /proc/cpuinfo gives them.
        static readonly string[] EdxFlags = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", null,
            "sep", "mtrr", "pge", "mca", "cmov", "pat", "pse36", "pn", "clflush", null, "dts", "acpi", "mmx", "fxsr",
            "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };
        readonly string mPath;

        public ManagementClass(string path)
        {
            mPath = path;
        }

        /// <summary>One instance per physical processor, as WMI lists them.</summary>
        public ManagementObjectCollection GetInstances()
        {
            if (!string.Equals(mPath, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Unknown WMI class: " + mPath);
            var cpus = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n').Where(l => l.Contains(':')).GroupBy(l => l.Substring(0, l.IndexOf(':')).Trim())
                    .ToDictionary(g => g.Key, g => g.First().Substring(g.First().IndexOf(':') + 1).Trim()))
                .GroupBy(c => Field(c, "physical id")).Select(g => g.First());
            return new ManagementObjectCollection(cpus.Select(c => new ManagementObject(new PropertyData("ProcessorId", ProcessorId(c)))).ToList());
        }

        /// <summary>WMI's releases its COM object; nothing is held here.</summary>
        public void Dispose() { }

        static string Field(Dictionary<string, string> cpu, string name)
        {
            string v;
            return cpu.TryGetValue(name, out v) ? v : "";
        }

        /// <summary>WMI's form: CPUID leaf 1 EDX then EAX (the signature), as 16 hex digits.</summary>
        static string ProcessorId(Dictionary<string, string> cpu)
        {
            int family, model, stepping;
            int.TryParse(Field(cpu, "cpu family"), out family);
            int.TryParse(Field(cpu, "model"), out model);
            int.TryParse(Field(cpu, "stepping"), out stepping);
            uint eax = (uint)(stepping & 0xF | (model & 0xF) << 4 | (model >> 4 & 0xF) << 16
                | (family < 0xF ? family << 8 : 0xF << 8 | (family - 0xF & 0xFF) << 20));
            var flags = Field(cpu, "flags").Split(' ');
            uint edx = 0;
            for (int bit = 0; bit < 32; bit++)
                if (EdxFlags[bit] != null && flags.Contains(EdxFlags[bit])) edx |= 1u << bit;
            return edx.ToString("X8") + eax.ToString("X8");
        }
    }

    public class ManagementObjectCollection : ReadOnlyCollection<ManagementObject>, IDisposable
    {
        internal ManagementObjectCollection(IList<ManagementObject> list) : base(list) { }

        public void Dispose() { }
    }

    public class ManagementObject : IDisposable
    {
        internal ManagementObject(params PropertyData[] properties)
        {
            Properties = new PropertyDataCollection(properties);
        }

        public PropertyDataCollection Properties { get; }

        public void Dispose() { }
    }

    /// <summary>The properties of an instance by name (WMI names ignore case).</summary>
    public class PropertyDataCollection
    {
        readonly Dictionary<string, PropertyData> mItems;

        internal PropertyDataCollection(IEnumerable<PropertyData> items)
        {
            mItems = items.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        }

        public PropertyData this[string propertyName] => mItems[propertyName];
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }
}
