/*
 * Encrypts and decrypts strings with a password, and also hashes strings and gives them a numeric
 * strength score. Encrypt derives a key and IV through PBKDF2 with a fresh random salt. It writes
 * that salt in the clear ahead of the ciphertext and Base64-encodes the whole. Decrypt decodes the
 * text, reads the salt back, re-derives the same key and IV through the shared CreateCipher and
 * decrypts the rest. Every method passes a failure, with its arguments and locals, to
 * AddinEditor.ReportException and then rethrows it.
 */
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
	  internal static string Encrypt (
	      this string text, string password)
	  {
		Rfc2898DeriveBytes derivedBytes=default(Rfc2898DeriveBytes);byte[] bytes=default(byte[]);System.IO.MemoryStream memoryStream=default(System.IO.MemoryStream);System.Security.Cryptography.CryptoStream cryptoStream=default(System.Security.Cryptography.CryptoStream);string result=default(string);try { 
		// Null or empty text yields an empty string before the password check, so an empty
		// password is accepted on this path.
		if(string.IsNullOrEmpty(text))
		{
		return string.Empty;
		}
		    EnsurePassword(text, password);
		    // The int constructor generates a new random salt of that length, so the same text and
		    // password encrypt to different output each time.
		    derivedBytes = new Rfc2898DeriveBytes (
		        password, SolutionSet.ReadInt32 (0));
		    bytes = Encoding.UTF8.GetBytes (text);
		    using (memoryStream = new MemoryStream())
		    {
		      using (cryptoStream = new CryptoStream (
		                memoryStream,
		                CreateCipher (derivedBytes).CreateEncryptor (),
		                CryptoStreamMode.Write))
		      {
		        // The salt goes straight into the underlying stream, bypassing the cipher, so the
		        // output starts with it in the clear, where ReadSalt later finds it.
		        memoryStream.Write (
		            derivedBytes.Salt,
		            SolutionSet.ReadInt32 (8), derivedBytes.Salt.Length);
		        cryptoStream.Write (
		                bytes, SolutionSet.ReadInt32 (12),
		                bytes.Length);
		        // Without the final flush, the padded last block would not reach memoryStream
		        // before ToArray copies it.
		        cryptoStream.FlushFinalBlock ();
		        result = Convert.ToBase64String (
		                    memoryStream.ToArray () );
		      }
		    }
		// The bare throw rethrows the original exception with its stack trace once it has been
		// reported.
		return result; }catch(Exception ex){AddinEditor.ReportException(ex,text,password,derivedBytes,bytes,memoryStream,cryptoStream,result);throw;}
	  }

	  /// <summary>
	  /// Decrypts output produced by the encrypting method. It reads the leading salt back out,
	  /// re-derives the key, and decrypts the remainder.
	  /// </summary>
	  internal static string Decrypt (
	      this string text, string password)
	  {
	  byte[] bytes=default(byte[]);System.IO.MemoryStream memoryStream=default(System.IO.MemoryStream);System.Security.Cryptography.CryptoStream cryptoStream=default(System.Security.Cryptography.CryptoStream);string result=default(string);try { 
	    if (string.IsNullOrEmpty (text)) { return string.Empty; }
	    EnsurePassword (text, password);
	    // Invalid Base64 raises FormatException, and input shorter than the looked-up minimum
	    // raises ArgumentException, both from DecodeCipherText.
	    bytes = DecodeCipherText (text);
	    using (memoryStream = new MemoryStream())
	    {
	      // A derivation built from the stored salt uses the same default iteration count as
	      // Encrypt, so it reproduces the same key and IV. A wrong password typically fails at
	      // FlushFinalBlock with a CryptographicException about padding.
	      using (cryptoStream = new CryptoStream (
	              memoryStream, CreateCipher (
					new Rfc2898DeriveBytes (password,
	                    ReadSalt (bytes) )).CreateDecryptor (),
	              CryptoStreamMode.Write))
	      {
	        // The offset and count must skip the salt prefix written by Encrypt, so that only
	        // cipher bytes reach the decryptor.
	        cryptoStream.Write(
	            bytes, SolutionSet.ReadInt32 (20), bytes.Length - SolutionSet.ReadInt32 (24));
	        cryptoStream.FlushFinalBlock ();
	        result = Encoding.UTF8.GetString(
	                memoryStream.ToArray ());
	      }
	    }
	return result; }catch(Exception ex){AddinEditor.ReportException(ex,text,password,bytes,memoryStream,cryptoStream,result);throw;}
	  }

	  /// <summary>
	  /// Copies the leading bytes of the decoded input into a new array whose size comes from the
	  /// lookup table. That size must equal the salt length Encrypt wrote, or the derived key will
	  /// differ.
	  /// </summary>
	  private static byte[] ReadSalt (byte[] data)
	  {
		byte[] bytes=default(byte[]);int i=default(int);try { 
		    bytes = new byte[SolutionSet.ReadInt32 (28)];
		    for (i = SolutionSet.ReadInt32 (32); i < bytes.Length; i+=SolutionSet.ReadInt32 (36)) { bytes[i] = data[i]; }
		return bytes;
		}catch(Exception ex){AddinEditor.ReportException(ex,data,bytes,i);throw;}
	  }

	  private static byte[] DecodeCipherText (string text)
	  {
		  try { 
		        byte[] bytes = Convert.FromBase64String (text);
		        if (bytes.Length < SolutionSet.ReadInt32 (40)) { throw new ArgumentException (
		                            RegistryType.ReadString(1) ); }
		return bytes; }catch(Exception ex){AddinEditor.ReportException(ex,text);throw;}
	  }

	  /// <summary>
	  /// Throws ArgumentException for a null or empty password; text is passed in only so that the
	  /// failure report carries it.
	  /// </summary>
	  private static void EnsurePassword (string text, string password)
	  {
	  try { 
	    if (string.IsNullOrEmpty (password)) { throw new ArgumentException (
	                RegistryType.ReadString (40)); } }catch(Exception ex){AddinEditor.ReportException(ex,text,password);throw;}
	  }

	  /// <summary>
	  /// Successive GetBytes calls continue one derived byte stream, so the key is taken first and
	  /// the IV next. Reversing this order would stop Decrypt from matching Encrypt. KeySize and
	  /// BlockSize are in bits, hence the division by 8.
	  /// </summary>
	  private static Rijndael CreateCipher (DeriveBytes derivedBytes)
	  {
		  Rijndael rijndael=default(Rijndael);try { 
		    rijndael = Rijndael.Create();
		    rijndael.Key = derivedBytes.GetBytes (
		            rijndael.KeySize/0X8);
		    rijndael.IV = derivedBytes.GetBytes (
		            rijndael.BlockSize / 0X8);
		return rijndael; }catch(Exception ex){AddinEditor.ReportException(ex,derivedBytes,rijndael);throw;}
	  }

	  /// <summary>
	  /// Hashes the UTF-16 bytes of the text with SHA-256. BitConverter.ToString renders the hash
	  /// as hyphen-separated hex pairs, and every occurrence of a looked-up string is then removed
	  /// from that text.
	  /// </summary>
	  internal static string Hash (this string text)
	  {
	  byte[] bytes=default(byte[]);try { 
	    bytes = Encoding.Unicode.GetBytes (text);
	return BitConverter.ToString (SHA256.Create ().ComputeHash (bytes)).Replace (RegistryType.ReadString(75),""); }catch(Exception ex){AddinEditor.ReportException(ex,text,bytes);throw;}
	  }

	  /// <summary>
	  /// The score starts at the length and gains 29 above 40 characters. Input that parses as an
	  /// int returns just that, e.g. "123456" gives 6. Text with no case variation returns before
	  /// the final step, and only the path reaching the end is capped at 63. Null text throws
	  /// NullReferenceException after it is reported.
	  /// </summary>
	  internal static int ScorePassword (this string text)
	  {
		  int score=default(int),number=default(int);try { 
		    score = text.Length;
		    if (text.Length > 0x28) { 
		        score += 0x1D; }
		    if (int.TryParse(text, out number)) { 
		            return score; }
		    if (Regex.IsMatch(text, RegistryType.ReadString(78)))   score+=0X3;
		    if ( Regex.IsMatch(text, RegistryType.ReadString(93) )) { score+=0X4; }
		    if (   string.Equals (text.ToLower (), text) ||
		            string.Equals (text.ToUpper (), text) ) { return score; }
		    if (text.ToLower () != text) { score+=0X2; }
		    if (score > 0x3E) return  0X3F;
		return score; }catch(Exception ex){AddinEditor.ReportException(ex,text,score,number);throw;}
	  }
	}
}
