namespace CytaTro.KeePass
{
    static class ConnectionDesigner
    {
        internal static readonly object reason;
    }
}
