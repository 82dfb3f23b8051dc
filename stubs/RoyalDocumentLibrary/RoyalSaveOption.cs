// Stand-in for the host application's document library: only what this project calls.
namespace RoyalDocumentLibrary
{
    /// <summary>
    /// How the host saves a document.
    /// </summary>
    public enum RoyalSaveOption
    {
        Default
    }
}
