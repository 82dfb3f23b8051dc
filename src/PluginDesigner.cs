using System;
using System.IO;

namespace CytaTro.KeePass
{
    /// <summary>
    /// Stand-in: SolutionSet, RegistryType and XmlFileService unpack their embedded resources
    /// through this method, but those packed resources are not part of this source and are not
    /// decoded here, so every read of them stops with the exception below.
    /// </summary>
    static class PluginDesigner
    {
        internal static byte[] Unpack(long key, Stream stream)
        {
            throw new NotSupportedException("The packed resources are not part of this source and are not decoded.");
        }
    }
}
