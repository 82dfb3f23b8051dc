namespace CytaTro.KeePass {
  /// <summary>
  /// Display strings for the export window, loaded once on first access to the class. Each field's
  /// name does not match its role; the uses in the window show what each one is for.
  /// </summary>
  internal sealed class SymbolSet {
    internal static string reason =
        RegistryType.ReadString (4548);
    internal static string previousGenerator =
        RegistryType.ReadString (4680);
    internal static string childAddress =
        RegistryType.ReadString (4749);
    internal static string container =
        RegistryType.ReadString (5031);
    internal static string parentFilter =
        RegistryType.ReadString (5062);
    internal static string outputHandle =
        RegistryType.ReadString (5121);
    internal static string nameID =
        RegistryType.ReadString (5192);
    internal static string generator =
        RegistryType.ReadString (1000);
    internal static string urlCount =
        RegistryType.ReadString (5205);
    internal static string currentCancel =
        RegistryType.ReadString (5216);
    internal static string sessionID =
        RegistryType.ReadString (5279);
    internal static string previousSession =
        RegistryType.ReadString (5352);
    internal static string messageSet =
        RegistryType.ReadString (5361);
    internal static string syncObjectLength =
        RegistryType.ReadString (5422);
  }
}
