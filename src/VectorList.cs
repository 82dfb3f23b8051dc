namespace CytaTro.KeePass
{
    static class VectorList
    {
        internal static readonly object[] reason;
    }
}
