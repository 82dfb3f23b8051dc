namespace CytaTro.KeePass {
  /// <summary>
  /// Display strings for the export window, loaded once on first access to the class. Each field's
  /// name does not match its role; the uses in the window show what each one is for.
  /// </summary>
  internal sealed class SymbolSet {
    internal static string reason =
        RegistryType.IncreaseReference (4548);
    internal static string previousGenerator =
        RegistryType.IncreaseReference (4680);
    internal static string childAddress =
        RegistryType.IncreaseReference (4749);
    internal static string container =
        RegistryType.IncreaseReference (5031);
    internal static string parentFilter =
        RegistryType.IncreaseReference (5062);
    internal static string outputHandle =
        RegistryType.IncreaseReference (5121);
    internal static string nameID =
        RegistryType.IncreaseReference (5192);
    internal static string generator =
        RegistryType.IncreaseReference (1000);
    internal static string urlCount =
        RegistryType.IncreaseReference (5205);
    internal static string currentCancel =
        RegistryType.IncreaseReference (5216);
    internal static string sessionID =
        RegistryType.IncreaseReference (5279);
    internal static string previousSession =
        RegistryType.IncreaseReference (5352);
    internal static string messageSet =
        RegistryType.IncreaseReference (5361);
    internal static string syncObjectLength =
        RegistryType.IncreaseReference (5422);
  }
}
