using System;
using System.Text;
using System.Security.Cryptography;

namespace DataClassBuilder.Net.Dll
{
	/// <summary>
	/// This class will allow you to Encrypt and Decrypt strings using your own password.  A string encrypted
	/// with one password can only be decrypted with the same password.  It applies the 3DES algorithm with
	/// an MD5-derived key and converts the output to a base64 string.
	/// </summary>
	public class DAStrongEncryption
	{
		#region Members
		private const string encoder = "YOUR_AUTHORIZATION_PASSWORD";
		private const string validencoder = "YOUR_AUTHORIZATION_TEXT";
		private bool fullversion = false;
		#endregion

		/// <summary>
		/// Constructor - takes protection coding
		/// </summary>
		public DAStrongEncryption(string AuthorizationCode)
		{
			string temp = DecryptStringEX(AuthorizationCode, encoder);

			if (temp == validencoder)
			{
				this.fullversion = true;
			}
		}

		/// <summary>
		/// Callers inside this assembly get the full version without an authorization code.
		/// </summary>
		internal DAStrongEncryption()
		{
			this.fullversion = true;
		}

		/// <summary>
		/// Encrypts a string with 3DES using the given password.
		/// </summary>
		/// <param name="StringToEncrypt">String to Encrypt.</param>
		/// <param name="Password">Password to use to Encrypt</param>
		/// <returns>Encrypted String</returns>
		public string EncryptString(string StringToEncrypt, string Password)
		{
			// "void" is returned both when unauthorized and for null input.
			if (this.fullversion == false) return "void";
			// Error Checking
			if (StringToEncrypt == null) return "void";
			
			byte[] DESKey;

			// Get MD5 hash and create desencryptor
			MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
			// MD5 yields 16 bytes, which TripleDES uses as a two-part key. A null Password throws
			// ArgumentNullException here.
			DESKey = MD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Password));
			MD5 = null;

			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			TripleDES.Key = DESKey;
			TripleDES.Mode = CipherMode.ECB;

			// convert the string to a UTF-8 byte array (ASCII text gives the same bytes)
			byte[] Buffer = System.Text.Encoding.UTF8.GetBytes(StringToEncrypt);
			// ECB with the default padding rounds the output up to whole 8-byte blocks. For
			// example, 5 bytes of text become 8 bytes, which is 12 base64 characters.
			string retstring = Convert.ToBase64String(TripleDES.CreateEncryptor().TransformFinalBlock(Buffer, 0, Buffer.Length));

			return retstring;
		}

		/// <summary>
		/// Decrypts a string produced by EncryptString with the same password.
		/// </summary>
		/// <param name="StringToDecrypt">String to Decrypt.</param>
		/// <param name="Password">Password to use to Decrypt</param>
		/// <returns>Decrypted String</returns>
		public string DecryptString(string StringToDecrypt, string Password)
		{
			if (this.fullversion == false) return "void";
			if (StringToDecrypt == null) return "void";
			byte[] DESKey;

			// Get MD5 hash and create desencryptor
			MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
			DESKey = MD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Password));
			MD5 = null;

			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			TripleDES.Key = DESKey;
			TripleDES.Mode = CipherMode.ECB;

			byte[] Buffer = Convert.FromBase64String(StringToDecrypt);
			// This uses UTF-8 to match EncryptString. The EX pair uses ASCII, so text passes
			// between the two pairs unchanged only when it is ASCII.
			return System.Text.Encoding.UTF8.GetString(TripleDES.CreateDecryptor().TransformFinalBlock(Buffer, 0, Buffer.Length));
		}

		/// <summary>
		/// This works regardless of the authorization state and uses ASCII, so non-ASCII characters
		/// become '?'.
		/// </summary>
		private string EncryptStringEX(string StringToEncrypt, string Password)
		{
			// Error Checking
			if (StringToEncrypt == null) return "void";
			
			byte[] DESKey;

			// Get MD5 hash and create desencryptor
			MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
			DESKey = MD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Password));
			MD5 = null;

			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			TripleDES.Key = DESKey;
			TripleDES.Mode = CipherMode.ECB;

			// convert the string to an ascii byte array
			byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(StringToEncrypt);
			string retstring = Convert.ToBase64String(TripleDES.CreateEncryptor().TransformFinalBlock(Buffer, 0, Buffer.Length));

			return retstring;
		}

		/// <summary>
		/// Decrypts a string with 3DES, regardless of the authorization state.
		/// </summary>
		/// <param name="StringToDecrypt">String to Decrypt.</param>
		/// <param name="Password">Password to use to Decrypt</param>
		/// <returns>Decrypted String</returns>
		private string DecryptStringEX(string StringToDecrypt, string Password)
		{
			if (StringToDecrypt == null) return "void";
			byte[] DESKey;

			// Get MD5 hash and create desencryptor
			MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
			DESKey = MD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Password));
			MD5 = null;

			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			TripleDES.Key = DESKey;
			TripleDES.Mode = CipherMode.ECB;

			byte[] Buffer = Convert.FromBase64String(StringToDecrypt);
			return System.Text.Encoding.ASCII.GetString(TripleDES.CreateDecryptor().TransformFinalBlock(Buffer, 0, Buffer.Length));
		}
	}
}
