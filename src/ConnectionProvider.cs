using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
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
		if(string.IsNullOrEmpty(reason))
		{
		return string.Empty;
		}
		    // An empty password throws before any key derivation takes place.
		    EnsurePassword(reason, previousGenerator);
		    derivedBytes = new Rfc2898DeriveBytes(previousGenerator, SolutionSet.ReadInt32 (0));
		    bytes = Encoding.UTF8.GetBytes(reason);
		    using (memoryStream = new MemoryStream())
		    {
		      using (cryptoStream = new CryptoStream(memoryStream, IncreaseReference (derivedBytes).CreateEncryptor(), CryptoStreamMode.Write))
		      {
		        // The salt goes to the memory stream itself, not to the crypto stream, so it stays
		        // unencrypted ahead of the ciphertext.
		        memoryStream.Write(derivedBytes.Salt, SolutionSet.ReadInt32 (8), derivedBytes.Salt.Length);
		        cryptoStream.Write(bytes, SolutionSet.ReadInt32 (12), bytes.Length);
		        // Flushing the final block before reading the buffer is required; without it, the
		        // last partial block would be missing from the output.
		        cryptoStream.FlushFinalBlock();
		        i =  Convert.ToBase64String(memoryStream.ToArray());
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
	    if (string.IsNullOrEmpty(reason)) { return string.Empty; }
	    EnsurePassword (reason, previousGenerator);
	    bytes = IncreaseReference (reason);
	    using (memoryStream = new MemoryStream())
	    {
	      using (cryptoStream = new CryptoStream(memoryStream, IncreaseReference (
					new Rfc2898DeriveBytes(previousGenerator, IncreaseReference (bytes))).CreateDecryptor(), CryptoStreamMode.Write))
	      {
	        cryptoStream.Write(bytes, SolutionSet.ReadInt32 (20), bytes.Length - SolutionSet.ReadInt32 (24));
	        cryptoStream.FlushFinalBlock();
	        i = Encoding.UTF8.GetString(memoryStream.ToArray());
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
		    bytes = new byte[SolutionSet.ReadInt32 (28)];
		    for (i = SolutionSet.ReadInt32 (32); i < bytes.Length; i+=SolutionSet.ReadInt32 (36)) { bytes[i] = reason[i]; }
		return bytes;
		}catch(Exception cqg){AddinEditor.ListSymbol(cqg,(object)reason,(object)bytes,(object)i);throw;}
	  }

	  private static byte[] IncreaseReference (string reason)
	  {
		  try { 
		        byte[] bytes = Convert.FromBase64String(reason);
		        // Input shorter than the minimum header length is rejected, because no salt could
		        // be read from it.
		        if (bytes.Length < SolutionSet.ReadInt32 (40)) { throw new ArgumentException(RegistryType.ReadString(1)); }
		return bytes; }catch(Exception cpg){AddinEditor.IncreaseReference(cpg,(object)reason);throw;}
	  }

	  private static void EnsurePassword (string reason, string previousGenerator)
	  {
	  try { 
	    if (string.IsNullOrEmpty(previousGenerator)) { throw new ArgumentException(RegistryType.ReadString (40)); } }catch(Exception cog){AddinEditor.QuoteAspect(cog,(object)reason,(object)previousGenerator);throw;}
	  }

	  /// <summary>
	  /// Key and IV lengths are the cipher's sizes in bits divided by 8, giving bytes; for example,
	  /// 256 becomes 32.
	  /// </summary>
	  private static Rijndael IncreaseReference (DeriveBytes reason)
	  {
		  Rijndael rijndael=default(Rijndael);try { 
		    rijndael = Rijndael.Create();
		    rijndael.Key = reason.GetBytes(rijndael.KeySize/0X8);
		    rijndael.IV = reason.GetBytes(rijndael.BlockSize / 0X8);
		return rijndael; }catch(Exception cwg){AddinEditor.QuoteAspect(cwg,(object)reason,(object)rijndael);throw;}
	  }

	  /// <summary>
	  /// One-way hash of the text, returned as a string with the looked-up separator removed.
	  /// </summary>
	  internal static string ListSymbol (this string reason)
	  {
	  byte[] bytes=default(byte[]);try { 
	    bytes = Encoding.Unicode.GetBytes(reason);
	return BitConverter.ToString(SHA256.Create().ComputeHash(bytes)).Replace(RegistryType.ReadString(75), ""); }catch(Exception ctg){AddinEditor.QuoteAspect(ctg,(object)reason,(object)bytes);throw;}
	  }

	  /// <summary>
	  /// Scores password strength, starting from a length-based value. Long inputs (over 40) get a
	  /// bonus of 29, the checks can add 3, 4 and 2, and the result is capped at 63.
	  /// </summary>
	  internal static int bk (this string reason)
	  {
		  int i=default(int),niv=default(int);try { 
		    i = reason.Length;
		    if (reason.Length > 0x28) { 
		        i += 0x1D; }
		    // Some inputs return the base score early, before any character-class bonus is
		    // applied.
		    if (int.TryParse(reason, out niv)) { 
		            return i; }
		    if (Regex.IsMatch(reason, RegistryType.ReadString(78)))   i+=0X3;
		    if ( Regex.IsMatch(reason, RegistryType.ReadString(93))) { i+=0X4; }
		    if (   string.Equals(reason.ToLower(), reason) ||
		            string.Equals(reason.ToUpper(), reason) ) { return i; }
		    if (reason.ToLower() != reason ) { i+=0X2; }
		    // Scores above 62 are clamped to 63.
		    if (i > 0x3E) return  0X3F;
		return i; }catch(Exception czg){AddinEditor.ListSymbol(czg,(object)reason,(object)i,(object)niv);throw;}
	  }
	}
}
