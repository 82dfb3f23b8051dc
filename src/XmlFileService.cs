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
            GroupType.IncreaseReference(QueueHelper.IncreaseReference(), new ResolveEventHandler(TypeDesigner_AssemblyResolve));
            ReferenceSerializer.IncreaseReference(QueueHelper.IncreaseReference(), new ResolveEventHandler(FolderDesigner_AssemblyResolve));

            // The name cut from this assembly also serves as the resource name that FileDesigner
            // is read from.
            Assembly folderDesigner = PathTable.IncreaseReference();
            String webDesigner = FolderDesigner_AssemblyResolve(folderDesigner);
            FileDesigner = FunctionInfo.IncreaseReference(webDesigner);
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
                currentAssembly = PathTable.IncreaseReference();
                assemblyName = FolderDesigner_AssemblyResolve(currentAssembly);

                // Only a matching request is served; any other request falls through to
                // DialogHelper.reason so other handlers or the default probing can answer it.
                if (FunctionManager.IncreaseReference(ClientScope.IncreaseReference(args), assemblyName))
                {
                    resourceStream = BitmapLoader.IncreaseReference(currentAssembly, assemblyName);
                    // Same call and constant as the packed tables in SolutionSet and RegistryType,
                    // so the resource goes through the same reading.
                    rawAssembly = PluginDesigner.IncreaseReference(97L, resourceStream);
                    return QueueType.IncreaseReference(rawAssembly);
                }

                return DialogHelper.reason;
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
                assemblyName = ReferenceEditor.IncreaseReference(assembly);
                indexOfComa = RegistryContext.IncreaseReference(assemblyName, ',');

                if (indexOfComa >= 0)
                    assemblyName = ConnectionHelper.IncreaseReference(assemblyName, 0, indexOfComa);

                return ActivityContext.IncreaseReference(assemblyName, '&');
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
                    list = IconService.IncreaseReference(FileDesigner);

                    for (i = 0; i < TreeNodeInvoker.IncreaseReference(list); i++)
                    {
                        resourceName = list[i];

                        if (ServerInvoker.IncreaseReference(resourceName, ClientScope.IncreaseReference(args)))
                        {
                            result = FileDesigner;
                            return result;
                        }
                    }

                    return DialogHelper.reason;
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
