namespace CytaTro.KeePass
{
    using System;
    using System.IO;
    using System.Reflection;

    sealed class XmlFileService
    {
        internal static void List()
        {
            try
            {
            }
            catch (Exception ex)
            {
                AddinEditor.ExitToolbox(ex);
                throw;
            }
        }

        #region Initialization
        static readonly Assembly FileDesigner;

        static XmlFileService()
        {
            // Both resolve handlers are hooked before FileDesigner is loaded below, so that load
            // can itself go through them.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(TypeDesigner_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(FolderDesigner_AssemblyResolve);

            // The name cut from this assembly also serves as the resource name that FileDesigner
            // is read from.
            Assembly folderDesigner = Assembly.GetExecutingAssembly();
            String webDesigner = FolderDesigner_AssemblyResolve(folderDesigner);
            FileDesigner = Assembly.Load(webDesigner);
        }
        #endregion
        #region FolderDesigner_AssemblyResolve
        /// <summary>
        /// Resolve handler that loads a requested assembly from an embedded resource of this
        /// assembly, when the request matches the name taken from this assembly.
        /// </summary>
        static Assembly FolderDesigner_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly currentAssembly = null;
            String assemblyName = null;
            Stream resourceStream = null;
            byte[] rawAssembly = null;

            try
            {
                currentAssembly = Assembly.GetExecutingAssembly();
                assemblyName = FolderDesigner_AssemblyResolve(currentAssembly);

                // Only a matching request is served; any other request falls through to
                // null so other handlers or the default probing can answer it.
                if (args.Name.StartsWith(assemblyName))
                {
                    resourceStream = currentAssembly.GetManifestResourceStream(assemblyName);
                    // Same call and constant as the packed tables in SolutionSet and RegistryType,
                    // so the resource goes through the same reading.
                    rawAssembly = PluginDesigner.IncreaseReference(97L, resourceStream);
                    return Assembly.Load(rawAssembly);
                }

                return null;
            }
            catch (Exception ex)
            {
                AddinEditor.InsertPage(ex, sender, args, currentAssembly, assemblyName, resourceStream, rawAssembly);
                throw;
            }
        }

        /// <summary>
        /// Cuts the name at the first comma, so "Name, Version=..." keeps only "Name"; with no
        /// comma the whole text is kept.
        /// </summary>
        static String FolderDesigner_AssemblyResolve(Assembly assembly)
        {
            String assemblyName = null;
            int indexOfComa = 0;

            try
            {
                assemblyName = assembly.FullName;
                indexOfComa = assemblyName.IndexOf(',');

                if (indexOfComa >= 0)
                    assemblyName = assemblyName.Substring(0, indexOfComa);

                return assemblyName + '&';
            }
            catch (Exception ex)
            {
                AddinEditor.ListSymbol(ex, assembly, assemblyName, indexOfComa);
                throw;
            }
        }
        #endregion
        #region TypeDesigner_AssemblyResolve
        /// <summary>
        /// Serves any request whose name matches one entry of the list taken from FileDesigner,
        /// handing back FileDesigner itself.
        /// </summary>
        static Assembly TypeDesigner_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            String resourceName = null;
            Assembly result = null;
            String[] list = null;
            int i = 0;

            try
            {
                // Until the static constructor has set FileDesigner, this handler falls to the
                // final return, which then yields null.
                if (FileDesigner != null)
                {
                    list = FileDesigner.GetManifestResourceNames();

                    for (i = 0; i < list.Length; i++)
                    {
                        resourceName = list[i];

                        if (string.Equals(resourceName, args.Name))
                        {
                            result = FileDesigner;
                            return result;
                        }
                    }

                    return null;
                }

                return FileDesigner;
            }
            catch (Exception ex)
            {
                AddinEditor.InsertPage(ex, sender, args, resourceName, result, list, i);
                throw;
            }
        }
        #endregion
    }
}
