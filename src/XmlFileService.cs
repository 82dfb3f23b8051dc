namespace CytaTro.KeePass
{
    using System;
    using System.IO;
    using System.Reflection;

    sealed class XmlFileService
    {
        internal static void Initialize()
        {
            try
            {
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex);
                throw;
            }
        }

        #region Initialization
        static readonly Assembly ResourceAssembly;

        static XmlFileService()
        {
            // Both resolve handlers are hooked before ResourceAssembly is loaded below, so that load
            // can itself go through them.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(CurrentDomain_ResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // The name cut from this assembly also serves as the resource name that ResourceAssembly
            // is read from.
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            String resourceName = GetResourceName(currentAssembly);
            ResourceAssembly = Assembly.Load(resourceName);
        }
        #endregion
        #region CurrentDomain_AssemblyResolve
        /// <summary>
        /// Resolve handler that loads a requested assembly from an embedded resource of this
        /// assembly, when the request matches the name taken from this assembly.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly currentAssembly = null;
            String assemblyName = null;
            Stream resourceStream = null;
            byte[] rawAssembly = null;

            try
            {
                currentAssembly = Assembly.GetExecutingAssembly();
                assemblyName = GetResourceName(currentAssembly);

                // Only a matching request is served; any other request gets null, so other
                // handlers or the default probing can answer it.
                if (args.Name.StartsWith(assemblyName))
                {
                    resourceStream = currentAssembly.GetManifestResourceStream(assemblyName);
                    // Same call and constant as the packed tables in SolutionSet and RegistryType,
                    // so the resource goes through the same reading.
                    rawAssembly = PluginDesigner.Unpack(97L, resourceStream);
                    return Assembly.Load(rawAssembly);
                }

                return null;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, sender, args, currentAssembly, assemblyName, resourceStream, rawAssembly);
                throw;
            }
        }

        /// <summary>
        /// Cuts the name at the first comma, so "Name, Version=..." keeps only "Name"; with no
        /// comma the whole text is kept.
        /// </summary>
        static String GetResourceName(Assembly assembly)
        {
            String assemblyName = null;
            int indexOfComma = 0;

            try
            {
                assemblyName = assembly.FullName;
                indexOfComma = assemblyName.IndexOf(',');

                if (indexOfComma >= 0)
                    assemblyName = assemblyName.Substring(0, indexOfComma);

                return assemblyName + '&';
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, assembly, assemblyName, indexOfComma);
                throw;
            }
        }
        #endregion
        #region CurrentDomain_ResourceResolve
        /// <summary>
        /// Serves any request whose name matches one entry of the list taken from ResourceAssembly,
        /// handing back ResourceAssembly itself.
        /// </summary>
        static Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            String resourceName = null;
            Assembly result = null;
            String[] list = null;
            int i = 0;

            try
            {
                // Until the static constructor has set ResourceAssembly, this handler falls to the
                // final return, which then yields null.
                if (ResourceAssembly != null)
                {
                    list = ResourceAssembly.GetManifestResourceNames();

                    for (i = 0; i < list.Length; i++)
                    {
                        resourceName = list[i];

                        if (string.Equals(resourceName, args.Name))
                        {
                            result = ResourceAssembly;
                            return result;
                        }
                    }

                    return null;
                }

                return ResourceAssembly;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, sender, args, resourceName, result, list, i);
                throw;
            }
        }
        #endregion
    }
}
