namespace CytaTro.KeePass {
  /// <summary>
  /// Display strings for the export window, loaded once on first access to the class. Each field's
  /// name tells what it shows in the window.
  /// </summary>
  internal sealed class SymbolSet {
    internal static string reason =
        RegistryType.ReadString (4548);
    internal static string percentFormat =
        RegistryType.ReadString (4680);
    internal static string entriesFormat =
        RegistryType.ReadString (4749);
    internal static string saveDialogTitle =
        RegistryType.ReadString (5031);
    internal static string saveErrorCaptionFormat =
        RegistryType.ReadString (5062);
    internal static string saveErrorFormat =
        RegistryType.ReadString (5121);
    internal static string workingCloseText =
        RegistryType.ReadString (5192);
    internal static string doneCloseText =
        RegistryType.ReadString (1000);
    internal static string retryExportText =
        RegistryType.ReadString (5205);
    internal static string workingStatusText =
        RegistryType.ReadString (5216);
    internal static string doneStatusText =
        RegistryType.ReadString (5279);
    internal static string saveDialogDefaultExt =
        RegistryType.ReadString (5352);
    internal static string saveDialogFilter =
        RegistryType.ReadString (5361);
    internal static string syncObjectLength =
        RegistryType.ReadString (5422);
  }
}
