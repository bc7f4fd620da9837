/*
 * Resolves assemblies the runtime cannot find by serving them from manifest resources embedded in
 * the executing assembly. Attach subscribes ResolveAssembly to the current AppDomain's
 * AssemblyResolve event once. Each request then checks a cache of names already known to fail,
 * then the assemblies already loaded in the domain, then the embedded resources mapped in the
 * static constructor. Resources whose names end in ".compressed" are inflated with Deflate into
 * memory before loading, and a symbol resource mapped under the same key is loaded alongside.
 * Names that cannot be resolved are recorded in nullCache under a lock, so later requests return
 * null at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Costura
{
    internal static class AssemblyLoader
    {
        static readonly object nullCacheLock = new object();
        /// <summary>
        /// Only key presence matters; keys are the full requested display names, and every access
        /// goes through nullCacheLock because resolve events can fire on several threads.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();


        /// <summary>
        /// A null culture becomes the empty string, so a neutral loaded assembly compares equal to
        /// a request with no culture.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }

            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture only, case-insensitively, ignoring version and public
        /// key token; the first match in GetAssemblies order wins.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyName = assembly.GetName();

                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Keys are lower-case simple names, prefixed with a culture name and a dot for satellites;
        /// values are manifest resource names.
        /// </summary>
        private static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

		static void CopyTo(Stream source, Stream destination)
		{
			// A 0x14000 (81920) byte buffer; the loop ends when Read returns 0 at end of stream.
			var buffer = new byte[0x14000];
			int read;
			while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
			{
				destination.Write(buffer, 0, read);
			}
		}

		static Stream LoadStream(string fullname)
		{
            var executingAssembly = Assembly.GetExecutingAssembly();

            // The whole resource is inflated into a MemoryStream rewound to 0, so the caller can
            // read from the start and use Length after the resource and deflate streams are
            // disposed.
            if (fullname.EndsWith(".compressed"))
            {
                using (var arch = executingAssembly.GetManifestResourceStream(fullname))
                using (var stream = new DeflateStream(arch, CompressionMode.Decompress))
				{
	                var ms = new MemoryStream();
	                CopyTo(stream, ms);
	                ms.Position = 0;
	                return ms;
				}

            }
            return executingAssembly.GetManifestResourceStream(fullname);
        }


        /// <summary>
        /// Returns null when the name has no mapping, which ReadFromEmbeddedResources treats as
        /// "not embedded".
        /// </summary>
        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);

            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Builds the lookup key: "Newtonsoft.Json, Culture=neutral" gives "newtonsoft.json",
            // mapped to "costura.newtonsoft.json.dll", while a request with culture fr-FR would
            // give "fr-FR.newtonsoft.json".
            var name = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = requestedAssemblyName.CultureInfo.Name + "." + name;
            }
            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, name))
            {
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }
            // Symbols are looked up under the same key as the assembly.
            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }
            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                // Names that failed before return null without rescanning the domain or resources.
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var requestedAssemblyName = new AssemblyName(e.Name);
            var assembly = ReadExistingAssembly(requestedAssemblyName);
            if (assembly != null)
            {
                return assembly;
            }

            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);

            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    nullCache[e.Name] = true;
                }
                // Flags is compared with ==, so this runtime fallback runs only when Retargetable
                // is the sole flag set.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    /*
                     * https://github.com/Fody/Costura/issues/185
                     * Fix loading of retargetable assemblies by executing default loading when all else fails.
                     */
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }

            return assembly;
        }

        /// <summary>
        /// 0 until Attach first runs, then 1.
        /// </summary>
        static int isAttached;

        static AssemblyLoader()
        {

            assemblyNames.Add("log4net", "costura.log4net.dll");
            assemblyNames.Add("microsoft.management.infrastructure", "costura.microsoft.management.infrastructure.dll");
            assemblyNames.Add("newtonsoft.json", "costura.newtonsoft.json.dll");
            assemblyNames.Add("system.management.automation", "costura.system.management.automation.dll");
        }

        public static void Attach()
        {
            // Exchange stores 1 and returns the old value, so only the first caller, even across
            // threads, sees 0 and subscribes the handler.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }

            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}
