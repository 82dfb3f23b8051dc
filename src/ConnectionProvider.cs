using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
namespace CytaTro.KeePass {
/// <summary>
/// Utility class for two-way (reversible) encryption.
/// </summary>
	internal static class ConnectionProvider {
	  /// <summary>
	  /// Encrypts text with a key derived from the password. The output stream starts with the
	  /// derivation salt written in the clear, then the ciphertext, so that decryption can rebuild
	  /// the same key.
	  /// </summary>
	  internal static string IncreaseReference (
	      this string reason, string previousGenerator)
	  {
		Rfc2898DeriveBytes derivedBytes=default(Rfc2898DeriveBytes);byte[] bytes=default(byte[]);System.IO.MemoryStream memoryStream=default(System.IO.MemoryStream);System.Security.Cryptography.CryptoStream cryptoStream=default(System.Security.Cryptography.CryptoStream);string i=default(string);try { 
		if(ContextSerializer.IncreaseReference(reason))
		{
		return string.Empty;
		}
		    // An empty password throws before any key derivation takes place.
		    EnsurePassword(reason, previousGenerator);
		    derivedBytes = ControlInvoker.IncreaseReference (
		        previousGenerator, SolutionSet.IncreaseReference (0));
		    bytes = SelectionDictionary.IncreaseReference (
		                AddinSettings.IncreaseReference(), reason);
		    using (memoryStream = OptionsAttribute.IncreaseReference())
		    {
		      using (cryptoStream = ActionProvider.IncreaseReference (
		                memoryStream,
		                NetworkResolver.IncreaseReference (
		                    IncreaseReference (derivedBytes)),
		                CryptoStreamMode.Write))
		      {
		        // The salt goes to the memory stream itself, not to the crypto stream, so it stays
		        // unencrypted ahead of the ciphertext.
		        DatabaseTree.IncreaseReference (
		            memoryStream, PcitureFactory.IncreaseReference(derivedBytes),
		            SolutionSet.IncreaseReference (8),  (int) ControlTable.IncreaseReference (
		                 PcitureFactory.IncreaseReference(derivedBytes) ) );
		        DatabaseTree.IncreaseReference (
		                cryptoStream, bytes, SolutionSet.IncreaseReference (12),
		                (int) ControlTable.IncreaseReference (bytes) );
		        // Flushing the final block before reading the buffer is required; without it, the
		        // last partial block would be missing from the output.
		        DomainDesigner.IncreaseReference (cryptoStream);
		        i =  ServerSet.IncreaseReference (
		                    CommandSettings.IncreaseReference (memoryStream) );
		      }
		    }
		return i; }catch(Exception edg){AddinEditor.ExitToolbox(edg,(object)reason,(object)previousGenerator,(object)derivedBytes,(object)bytes,(object)memoryStream,(object)cryptoStream,(object)i);throw;}
	  }

	  /// <summary>
	  /// Decrypts output produced by the encrypting overload. It reads the leading salt back out,
	  /// re-derives the key, and decrypts the remainder.
	  /// </summary>
	  internal static string ListSymbol (
	      this string reason, string previousGenerator)
	  {
	  byte[] bytes=default(byte[]);System.IO.MemoryStream memoryStream=default(System.IO.MemoryStream);System.Security.Cryptography.CryptoStream cryptoStream=default(System.Security.Cryptography.CryptoStream);string i=default(string);try { 
	    if (ContextSerializer.IncreaseReference (reason)) { return string.Empty; }
	    EnsurePassword (reason, previousGenerator);
	    bytes = IncreaseReference (reason);
	    using (memoryStream = OptionsAttribute.IncreaseReference())
	    {
	      using (cryptoStream = ActionProvider.IncreaseReference (
	              memoryStream, AspectList.IncreaseReference(     IncreaseReference (
					NetworkManager.IncreaseReference (previousGenerator,
	                    IncreaseReference (bytes) ))),
	              CryptoStreamMode.Write))
	      {
	        DatabaseTree.IncreaseReference(cryptoStream,
	            bytes, SolutionSet.IncreaseReference (20), (int) ControlTable.IncreaseReference(bytes) - SolutionSet.IncreaseReference (24));
	        DomainDesigner.IncreaseReference (cryptoStream);
	        i = PaneStack.IncreaseReference(
	            	AddinSettings.IncreaseReference(),
	                CommandSettings.IncreaseReference (memoryStream));
	      }
	    }
	return i; }catch(Exception ewg){AddinEditor.InsertPage(ewg,(object)reason,(object)previousGenerator,(object)bytes,(object)memoryStream,(object)cryptoStream,(object)i);throw;}
	  }

	  /// <summary>
	  /// Copies the salt header out of the decoded input into a new buffer.
	  /// </summary>
	  private static byte[] IncreaseReference (byte[] reason)
	  {
		byte[] bytes=default(byte[]);int i=default(int);try { 
		    bytes = DiskHelper.IncreaseReference (SolutionSet.IncreaseReference (28));
		    for (i = SolutionSet.IncreaseReference (32); i < ControlTable.IncreaseReference (bytes); i+=SolutionSet.IncreaseReference (36)) { bytes[i] = reason[i]; }
		return bytes;
		}catch(Exception cqg){AddinEditor.ListSymbol(cqg,(object)reason,(object)bytes,(object)i);throw;}
	  }

	  private static byte[] IncreaseReference (string reason)
	  {
		  try { 
		        byte[] bytes = ActionDictionary.IncreaseReference (reason);
		        // Input shorter than the minimum header length is rejected, because no salt could
		        // be read from it.
		        if (bytes.Length < SolutionSet.IncreaseReference (40)) { throw FunctionList.IncreaseReference (
		                            RegistryType.IncreaseReference(1) ); }
		return bytes; }catch(Exception cpg){AddinEditor.IncreaseReference(cpg,(object)reason);throw;}
	  }

	  private static void EnsurePassword (string reason, string previousGenerator)
	  {
	  try { 
	    if (ContextSerializer.IncreaseReference (previousGenerator)) { throw FunctionList.IncreaseReference (
	                RegistryType.IncreaseReference (40)); } }catch(Exception cog){AddinEditor.QuoteAspect(cog,(object)reason,(object)previousGenerator);throw;}
	  }

	  /// <summary>
	  /// Key and IV lengths are the cipher's sizes in bits divided by 8, giving bytes; for example,
	  /// 256 becomes 32.
	  /// </summary>
	  private static Rijndael IncreaseReference (DeriveBytes reason)
	  {
		  Rijndael rijndael=default(Rijndael);try { 
		    rijndael = ToolboxResolver.IncreaseReference();
		    LineSettings.IncreaseReference (rijndael, MenuItemResolver.IncreaseReference (
		            reason, ImageInfo.IncreaseReference (rijndael)/0X8));
		    ActionInfo.IncreaseReference (rijndael, MenuItemResolver.IncreaseReference (
		            reason, WindowResolver.IncreaseReference (rijndael) / 0X8));
		return rijndael; }catch(Exception cwg){AddinEditor.QuoteAspect(cwg,(object)reason,(object)rijndael);throw;}
	  }

	  /// <summary>
	  /// One-way hash of the text, returned as a string with the looked-up separator removed.
	  /// </summary>
	  internal static string ListSymbol (this string reason)
	  {
	  byte[] bytes=default(byte[]);try { 
	    bytes = SelectionDictionary.IncreaseReference (ClientEditor.IncreaseReference(), reason);
	return SolutionManager.IncreaseReference (ActivityService.IncreaseReference (
	                StoreType.IncreaseReference (StoreSettings.IncreaseReference(),
	                    bytes) ), RegistryType.IncreaseReference(75),""); }catch(Exception ctg){AddinEditor.QuoteAspect(ctg,(object)reason,(object)bytes);throw;}
	  }

	  /// <summary>
	  /// Scores password strength, starting from a length-based value. Long inputs (over 40) get a
	  /// bonus of 29, the checks can add 3, 4 and 2, and the result is capped at 63.
	  /// </summary>
	  internal static int bk (this string reason)
	  {
		  int i=default(int),niv=default(int);try { 
		    i = DatabaseEventArgs.IncreaseReference (reason);
		    if (DatabaseEventArgs.IncreaseReference(reason) > 0x28) { 
		        i += 0x1D; }
		    // Some inputs return the base score early, before any character-class bonus is
		    // applied.
		    if (BuilderAttribute.IncreaseReference(reason, ref niv)) { 
		            return i; }
		    if (PartitionEventArgs.IncreaseReference(reason, RegistryType.IncreaseReference(78)))   i+=0X3;
		    if ( PartitionEventArgs.IncreaseReference(reason, RegistryType.IncreaseReference(93) )) { i+=0X4; }
		    if (   ServerInvoker.IncreaseReference (DriveConverter.IncreaseReference (reason), reason) ||
		            ServerInvoker.IncreaseReference (
		                SelectionLoader.IncreaseReference (reason) , reason ) ) { return i; }
		    if (FileList.IncreaseReference (DriveConverter.IncreaseReference (reason),
		                reason) ) { i+=0X2; }
		    // Scores above 62 are clamped to 63.
		    if (i > 0x3E) return  0X3F;
		return i; }catch(Exception czg){AddinEditor.ListSymbol(czg,(object)reason,(object)i,(object)niv);throw;}
	  }
	}
}
