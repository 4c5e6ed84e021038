/*
 * Wraps an assembly compiled at run time. The static constructor builds the proxy DLL beside the
 * executing assembly from a template file next to the host executable. It rebuilds only when the
 * DLL is missing or older than the template, then loads the DLL and caches one proxy instance and
 * four reflected methods. The public instance methods share that static state and each forwards a
 * parameterless call to the matching proxy method, so every instance of this class drives the same
 * proxy object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace Subassembly
{
    #region Helper Classes
    class MDTParameterReferences
    {
        /// <summary>
        /// Shared by all instances; set once in InitializeMethods and used as the target of each
        /// Invoke.
        /// </summary>
        private static object _subassemblyProxy = null;
        private static MethodInfo _DrawMethod = null;
        private static MethodInfo _GetLogicalNamesMethod = null;
        private static MethodInfo _GetInputParametersMethod = null;
        private static MethodInfo _GetOutputParametersMethod = null;

        static MDTParameterReferences()
        {
            string currentConvertedDLLPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string currentProxyDLLPath = Path.Combine(currentConvertedDLLPath, "a5523b2fafe24b5f988a831e79c7d51f" + "_Proxy.dll");
            string templateApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
            string templateFilePath = Path.Combine(templateApplicationPath, "ProxyDllTemplate.tpl");
            bool needToGenerateProxyDll = false;

            // A missing DLL always triggers generation; otherwise a template newer than the DLL
            // does. For example, a DLL written yesterday and a template edited today give true.
            if (File.Exists(currentProxyDLLPath) == false)
                needToGenerateProxyDll = true;
            else if (File.Exists(templateFilePath))
            {
                //if proxy dll does exist and the template file exist, detect if latest one is really changed.
                DateTime proxyDLLWriteTime = File.GetLastWriteTime(currentProxyDLLPath);
                DateTime templateWriteTime = File.GetLastWriteTime(templateFilePath);
                if (proxyDLLWriteTime < templateWriteTime)
                    needToGenerateProxyDll = true;
            }
            else
                needToGenerateProxyDll = false; //if proxy dll exists and the template doesn't exist, load the existing one.
                
            if (needToGenerateProxyDll)
            {
                string templateContent = File.ReadAllText(templateFilePath);
                // The three placeholders are filled with fixed text before compiling; Replace
                // leaves the text unchanged when a placeholder is absent from the template.
                string codeContent = templateContent.Replace("%SubassemblyClassName_Proxy%", "MDTParameterReferences");
                codeContent = codeContent.Replace("%XamlFileName_Proxy%", "a5523b2fafe24b5f988a831e79c7d51f");
                codeContent = codeContent.Replace("%Version_Proxy%", "13.4.2162.0");

                string windowsFormsDll = "System.Windows.Forms.dll";
                string CSharpCodeProviderDLL = "Microsoft.CSharp.dll";
                string systemDll = "System.dll";

                string[] assembliesReferenced = { windowsFormsDll, CSharpCodeProviderDLL, systemDll };
                // The old DLL is deleted first so the compiler writes a fresh file at the same
                // path.
                if (File.Exists(currentProxyDLLPath)) File.Delete(currentProxyDLLPath);
                CompileCodes(codeContent, assembliesReferenced, currentProxyDLLPath);
            }

            // Runs whether or not the DLL was regenerated, so an existing DLL is loaded as it is.
            InitializeMethods(currentProxyDLLPath);
        }

        private static void InitializeMethods(string dllFile)
        {
            try
            {
                Assembly tempAssembly = Assembly.LoadFrom(dllFile);
                // Passing true makes GetType throw when the type is absent; the catch below
                // absorbs this, so the cached fields stay null.
                Type proxyType = tempAssembly.GetType("Autodesk.SubassemblyComposer.CivilRuntime." + "MDTParameterReferences", true);
                _DrawMethod = proxyType.GetMethod("Draw");
                _GetLogicalNamesMethod = proxyType.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = proxyType.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = proxyType.GetMethod("GetOutputParameters");
                _subassemblyProxy = Activator.CreateInstance(proxyType);
            }
            catch(Exception)
            {
            }
        }

        private static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
        {
            // The third argument asks for debug information; with GenerateExecutable false the
            // output is a class library.
            CompilerParameters compileParameters = new CompilerParameters(assembliesReferenced, outputDLLPath, true);
            compileParameters.GenerateExecutable = false;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(compileParameters, sourceCodes);
                // Throwing here escapes the static constructor, so the runtime reports a
                // TypeInitializationException on first use of the class.
                if (results.Errors.HasErrors)
                    throw new ApplicationException("Failed to compile assembly from source!" + results.Errors.ToString());
            }
        }

        /// <summary>
        /// Invokes the proxy's Draw with no arguments and discards any return value; the other
        /// three forwarding methods work the same way.
        /// </summary>
        public void Draw()
        {
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetLogicalNames()
        {
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetOutputParameters()
        {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetInputParameters()
        {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }
    }
    #endregion
}
