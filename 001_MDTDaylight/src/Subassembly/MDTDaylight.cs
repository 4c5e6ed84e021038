/*
 * Forwards subassembly calls to a class in a proxy assembly that is compiled at runtime from a
 * text template. The static constructor runs once, before first use. It decides whether the proxy
 * DLL must be rebuilt, compiles it with its placeholders filled in, and loads it. One proxy
 * instance and four looked-up methods are kept in static fields, so every MDTDaylight instance
 * forwards its calls to the same proxy object.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace Subassembly
{
    internal class MDTDaylight
    {
        // instance of the subassembly held by the compiled proxy assembly
        private static object _subassemblyProxy = null;

        // methods of the proxy subassembly
        private static MethodInfo _DrawMethod = null;
        private static MethodInfo _GetLogicalNamesMethod = null;
        private static MethodInfo _GetInputParametersMethod = null;
        private static MethodInfo _GetOutputParametersMethod = null;

        //
        // Build the proxy assembly from the template when it is missing or outdated, then load it.
        //

        static MDTDaylight()
        {
            // The proxy DLL sits beside this assembly, but the template is read from the host
            // executable's folder, so the two folders can differ.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string proxyDllPath = Path.Combine(assemblyFolder, "cbaaf7d263104305bf08903a695f23fa_Proxy.dll");
            string applicationFolder = Path.GetDirectoryName(Application.ExecutablePath);
            string templatePath = Path.Combine(applicationFolder, "ProxyDllTemplate.tpl");
            bool needsCompile = false;

            // A missing DLL is always compiled. An existing one is recompiled only if the template
            // exists and was written later: a DLL from 10:00 and a template from 10:05 trigger a
            // rebuild, while with no template the existing DLL is used as it is.
            if (!File.Exists(proxyDllPath))
            {
                needsCompile = true;
            }
            else
            {
                if (File.Exists(templatePath))
                {
                    DateTime proxyWriteTime = File.GetLastWriteTime(proxyDllPath);
                    DateTime templateWriteTime = File.GetLastWriteTime(templatePath);
                    if (proxyWriteTime < templateWriteTime)
                    {
                        needsCompile = true;
                    }
                }
            }

            if (needsCompile)
            {
                string template = File.ReadAllText(templatePath);
                // Each Replace is a literal substitution of every occurrence of that placeholder.
                string sourceCode = template.Replace("%SubassemblyClassName_Proxy%", "MDTDaylight");
                sourceCode = sourceCode.Replace("%XamlFileName_Proxy%", "cbaaf7d263104305bf08903a695f23fa");
                sourceCode = sourceCode.Replace("%Version_Proxy%", "13.4.2455.0");
                string[] references = new string[] { "System.Windows.Forms.dll", "Microsoft.CSharp.dll", "System.dll" };
                // Any old DLL is deleted before the compiler writes the new one to the same path.
                if (File.Exists(proxyDllPath))
                {
                    File.Delete(proxyDllPath);
                }
                CompileCodes(sourceCode, references, proxyDllPath);
            }

            // Runs whether or not compilation happened.
            InitializeMethods(proxyDllPath);
        }

        //
        // Load the proxy assembly and look up the subassembly methods.
        //

        private static void InitializeMethods(string dllFile)
        {
            try
            {
                Assembly proxyAssembly = Assembly.LoadFrom(dllFile);
                // Passing true makes GetType throw if the type is absent. The catch below then
                // leaves all the static fields null. GetMethod matches by name only.
                Type proxyType = proxyAssembly.GetType("Autodesk.SubassemblyComposer.CivilRuntime.MDTDaylight", true);
                _DrawMethod = proxyType.GetMethod("Draw");
                _GetLogicalNamesMethod = proxyType.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = proxyType.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = proxyType.GetMethod("GetOutputParameters");
                // The proxy type needs a public parameterless constructor.
                _subassemblyProxy = Activator.CreateInstance(proxyType);
            }
            catch (Exception)
            {
            }
        }

        //
        // Compile the source code into the given assembly file.
        //

        private static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
        {
            // The third argument asks for debug information, and GenerateExecutable false makes
            // the output a library.
            CompilerParameters parameters = new CompilerParameters(assembliesReferenced, outputDLLPath, true);
            parameters.GenerateExecutable = false;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, new string[] { sourceCodes });
                // Only errors abort the build; warnings are ignored. The exception text appends
                // each error on its own line. Thrown from the static constructor, it reaches
                // callers as a TypeInitializationException.
                if (results.Errors.HasErrors)
                {
                    StringBuilder errors = new StringBuilder();
                    foreach (CompilerError error in results.Errors)
                    {
                        errors.AppendLine(error.ToString());
                    }
                    throw new ApplicationException("Failed to compile assembly from source!" + errors.ToString());
                }
            }
        }

        //
        // Draw visuals in the Design View.
        //

        public void Draw()
        {
            // The proxy method is invoked with no arguments and its return value is discarded.
            // Exceptions raised inside it arrive wrapped in a TargetInvocationException.
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }

        //
        // Get Dynamic Logical names for this subassembly.
        //

        public void GetLogicalNames()
        {
            // Same forwarding pattern as Draw.
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }

        //
        // Get Dynamic output parameters for this subassembly.
        //

        public void GetOutputParameters()
        {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }

        //
        // Get Dynamic input parameters for this subassembly.
        //

        public void GetInputParameters()
        {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }
    }
}
