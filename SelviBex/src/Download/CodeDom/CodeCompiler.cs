using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CSharp;

namespace SelviBex.Download.CodeDom
{
    /// <summary>
    /// Compiles source in memory: C# with the framework's CodeDom provider (mcs under Mono), VB
    /// with Roslyn in process (Mono's VB provider needs vbnc, which Debian lacks). An assembly
    /// compiled once is kept for the same source.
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
                    if (vb)
                        results = CompileVB(refs, source, debug);
                    else
                        using (CodeDomProvider provider = new CSharpCodeProvider())
                            results = provider.CompileAssemblyFromSource(parameters, source);
                }
                catch (SystemException e)
                {
                    // Mono throws when mcs can't be run; Roslyn when a reference can't be read.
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
        /// The VB compile as a CodeDom provider's results. mscorlib and the VB runtime are always
        /// referenced and, as by vbc.rsp, System, Microsoft.VisualBasic and System.Linq imported; a
        /// reference that isn't a file is looked for in the framework's folder.
        /// </summary>
        static CompilerResults CompileVB(List<string> refs, string source, bool debug)
        {
            List<MetadataReference> metadata = new List<MetadataReference>();
            foreach (string r in new List<string>(refs) { "mscorlib.dll", "Microsoft.VisualBasic.dll" })
                metadata.Add(MetadataReference.CreateFromFile(File.Exists(r) ? r : Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), r)));
            VisualBasicCompilation compilation = VisualBasicCompilation.Create("SelviBexVB" + Guid.NewGuid().ToString("N"),
                new[] { VisualBasicSyntaxTree.ParseText(source) }, metadata, new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                globalImports: GlobalImport.Parse("System", "Microsoft.VisualBasic", "System.Linq"), optimizationLevel: debug ? OptimizationLevel.Debug : OptimizationLevel.Release));
            CompilerResults results = new CompilerResults(new TempFileCollection());
            using (MemoryStream dll = new MemoryStream(), pdb = new MemoryStream())
            {
                EmitResult emit = compilation.Emit(dll, debug ? pdb : null);
                foreach (Diagnostic d in emit.Diagnostics)
                {
                    // The line in the user's Function or Code (#ExternalSource), as for C#'s #line.
                    FileLinePositionSpan span = d.Location.GetMappedLineSpan();
                    LinePosition at = span.StartLinePosition;
                    results.Errors.Add(new CompilerError(span.Path, at.Line + 1, at.Character + 1, d.Id, d.GetMessage()) { IsWarning = d.Severity != DiagnosticSeverity.Error });
                }
                if (emit.Success)
                    results.CompiledAssembly = debug ? Assembly.Load(dll.ToArray(), pdb.ToArray()) : Assembly.Load(dll.ToArray());
            }
            return results;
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
