/*
 * Holds a byte array given at construction; the array is kept by reference and is not copied.
 */
namespace CytaTro.KeePass
{
    sealed class QueueLayout
    {
        internal byte[] pluginProcessDependentCodeToExecute;

        internal QueueLayout(byte[] pluginProcessDependentCodeToExecute)
        {
            this.pluginProcessDependentCodeToExecute = pluginProcessDependentCodeToExecute;
        }
    }
}
