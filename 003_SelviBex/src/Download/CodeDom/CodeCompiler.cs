using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

namespace SelviBex.Download.CodeDom
{
    /// <summary>
    /// Compiles source in memory with the framework's CodeDom providers (under Mono, C# is
    /// compiled by mcs and VB by vbnc). An assembly compiled once is kept for the same source.
    /// </summary>
    public static class CodeCompiler
    {
        static Dictionary<string, Assembly> mCache = new Dictionary<string, Assembly>();

        /// <summary>
        /// The compiled assembly, or null with the compiler's errors in errors. references are file
        /// paths, file names the compiler finds itself, or assembly full names.
        /// </summary>
        public static Assembly Compile(bool vb, string source, IEnumerable<string> references, bool debug, out string errors)
        {
            errors = null;
            List<string> refs = new List<string>();
            foreach (string r in references)
            {
                string path = Resolve(r);
                if (!refs.Contains(path))
                    refs.Add(path);
            }
            string key = vb + "|" + debug + "|" + string.Join("|", refs.ToArray()) + "|" + source;
            lock (mCache)
            {
                if (mCache.ContainsKey(key))
                    return mCache[key];
                CompilerParameters parameters = new CompilerParameters(refs.ToArray());
                parameters.GenerateInMemory = true;
                parameters.IncludeDebugInformation = debug;
                CompilerResults results;
                try
                {
                    using (CodeDomProvider provider = vb ? (CodeDomProvider)new VBCodeProvider() : new CSharpCodeProvider())
                        results = provider.CompileAssemblyFromSource(parameters, source);
                }
                catch (SystemException e)
                {
                    // Mono throws when the compiler itself (vbnc, mcs) can't be run.
                    errors = e.Message;
                    return null;
                }
                if (results.Errors.HasErrors)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (CompilerError e in results.Errors)
                    {
                        if (!e.IsWarning)
                            sb.AppendFormat("{0}({1},{2}): {3} {4}\r\n", Path.GetFileName(e.FileName), e.Line, e.Column, e.ErrorNumber, e.ErrorText);
                    }
                    errors = sb.ToString();
                    return null;
                }
                return mCache[key] = results.CompiledAssembly;
            }
        }

        /// <summary>
        /// An assembly full name becomes the file it loads from; anything else is left as given.
        /// </summary>
        static string Resolve(string reference)
        {
            if (File.Exists(reference) || reference.IndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase) < 0)
                return reference;
            try
            {
                return Assembly.Load(reference).Location;
            }
            catch (Exception)
            {
                return reference;
            }
        }
    }
}
