using System;
using System.Collections.Generic;
using System.Reflection;
using SelviBex.Download.CodeDom;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.Factory
{
    /// <summary>
    /// Runs a page's event code: the event's NameSpace lines head a class holding its Function
    /// members, a field Page (the running WST.Page) and a method Run whose body is its Code.
    /// </summary>
    public static class DataFactoryInstance
    {
        const string CSharpSource = "{0}\r\npublic class SelviBexEvent\r\n{{\r\npublic WST.Page Page;\r\n#line 1 \"Function\"\r\n{1}\r\n#line default\r\npublic object Run()\r\n{{\r\n#line 1 \"Code\"\r\n{2}\r\n#line default\r\nreturn null;\r\n}}\r\n}}\r\n";
        const string VBSource = "{0}\r\nPublic Class SelviBexEvent\r\nPublic Page As WST.Page\r\n#ExternalSource(\"Function\", 1)\r\n{1}\r\n#End ExternalSource\r\nPublic Function Run() As Object\r\n#ExternalSource(\"Code\", 1)\r\n{2}\r\n#End ExternalSource\r\nReturn Nothing\r\nEnd Function\r\nEnd Class\r\n";

        /// <summary>
        /// Compiles ev (debug: with debug information) and runs it with link's page. Returns the
        /// text of what Code returns, the compiler's errors, or an empty string when ev has no
        /// code. An exception thrown by the code reaches the caller inside a
        /// TargetInvocationException.
        /// </summary>
        public static string ExecProcessCode(Event ev, bool debug, WebSiteLink link)
        {
            if (ev == null || (String.IsNullOrEmpty(ev.Code) && String.IsNullOrEmpty(ev.Function)))
                return string.Empty;

            bool vb = ev.Language == EnumLanguage.VB;
            string source = String.Format(vb ? VBSource : CSharpSource, ev.NameSpace, ev.Function, ev.Code);
            List<string> references = new List<string>(new string[] { "System.dll", "System.Core.dll", "System.Drawing.dll", typeof(WST.Page).Assembly.Location });
            references.AddRange(ev.References);

            string errors;
            Assembly asm = CodeCompiler.Compile(vb, source, references, debug, out errors);
            if (asm == null)
                return "Compile Error:\r\n" + errors;

            // The page learns its site, parent and previous page before the code sees it.
            if (link.WebSite != null)
                link.RefreshPage();
            Type type = asm.GetType("SelviBexEvent");
            object instance = Activator.CreateInstance(type);
            type.GetField("Page").SetValue(instance, link.Page);
            return Convert.ToString(type.GetMethod("Run").Invoke(instance, null));
        }
    }
}
