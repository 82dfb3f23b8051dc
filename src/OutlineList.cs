using CytaTro.KeePass;

namespace SelvaRia.Desktop
{
    /// <summary>
    /// Applies a finished run's outcome on the thread that owns the window.
    /// </summary>
    delegate void OutlineList(object sender, OutlineSet outcome);
}
