using System;
using System.Configuration;
using System.Text;
using System.Security.Cryptography;

namespace Quavitix.Crypto
{
	/// <summary>Cipher helper</summary>
	public class CipherUtil
	{
		/// <summary>Used to prepend encrypted strings</summary>
		private const string ENCRYPTED_PREFIX = "E⁞";
		/// <summary>Key used for two-way data encryption/decryption, from appSettings key CipherKey</summary>
		private static readonly string CIPHER_KEY = ConfigurationManager.AppSettings["CipherKey"];


		#region Encryption/Decryption

		/// <summary>Encrypt clear text string</summary>
		/// <param name="plainText"></param>
		/// <returns>Encrypted string starting with ENCRYPTED_PREFIX, or "" if no text specified</returns>
		public static string EncryptString(string plainText)
		{
			// Empty text returns "" without the prefix, so it decrypts back to "". A null input
			// throws here.
			if (plainText.Length > 0)
			{
				byte[] encryptedValue;
				UTF8Encoding utf8Encoder = new UTF8Encoding();

                MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
				// MD5 of the UTF-8 CipherKey yields 16 bytes, used as the TripleDES key.
				// DecryptString derives it the same way, so changing CipherKey leaves earlier
				// values undecryptable.
				byte[] key = hasher.ComputeHash(utf8Encoder.GetBytes(CIPHER_KEY));

				TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
				tripleDESCryptoServiceProvider.Key			= key;
				// Mode and padding must match DecryptString. With PKCS7, 5 plaintext bytes pad to
				// one 8-byte block (12 Base64 chars), and 8 bytes pad to 16.
				tripleDESCryptoServiceProvider.Mode			= CipherMode.ECB;
				tripleDESCryptoServiceProvider.Padding		= PaddingMode.PKCS7;

				byte[] data = utf8Encoder.GetBytes(plainText);
				try 
				{
                    ICryptoTransform encryptor = tripleDESCryptoServiceProvider.CreateEncryptor();
                    encryptedValue = encryptor.TransformFinalBlock(data, 0, data.Length);
				}
				finally
				{
					// Clear the TripDes and Hasher objects.
					tripleDESCryptoServiceProvider.Clear();
					hasher.Clear();
				}
				return ENCRYPTED_PREFIX + Convert.ToBase64String(encryptedValue);
			}
			else
			{
				return "";
			}

		}
		

		/// <summary>Decrypt string</summary>
		/// <param name="encryptedText"></param>
		/// <returns>Decrypted string, OR encryptedText if it is not properly encrypted</returns>
		public static string DecryptString(string encryptedText)		
		{
			// Only prefixed text is decrypted. Anything else is returned unchanged, so plain
			// values pass through. A null input throws on StartsWith.
			if (encryptedText.StartsWith(ENCRYPTED_PREFIX) && encryptedText.Length > 0)
			{
				encryptedText = encryptedText.Substring(ENCRYPTED_PREFIX.Length);

				byte[] decryptedValue;
				UTF8Encoding utf8Encoder = new UTF8Encoding();

				MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
				byte[] key = hasher.ComputeHash(utf8Encoder.GetBytes(CIPHER_KEY));
			
				TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
				tripleDESCryptoServiceProvider.Key = key;
				tripleDESCryptoServiceProvider.Mode = CipherMode.ECB;
				tripleDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;

				// Malformed Base64 after the prefix throws FormatException rather than returning
				// the input.
				byte[] data = Convert.FromBase64String(encryptedText);
				try
				{
                    ICryptoTransform decryptor = tripleDESCryptoServiceProvider.CreateDecryptor();
                    decryptedValue = decryptor.TransformFinalBlock(data, 0, data.Length);
				}
				finally
				{
					// Clear the  provider and hasher objects.
					tripleDESCryptoServiceProvider.Clear();
					hasher.Clear();
				}
				return utf8Encoder.GetString(decryptedValue);
			}
			else
			{
				return encryptedText;
			}
		}

		#endregion

	} // class CipherUtil


} // namespace Quavitix.Crypto
