/*
 * Decrypts a byte array into a UTF-8 string with Rijndael in CBC mode. The key is derived from
 * Pass and Salt with Rfc2898DeriveBytes (PBKDF2), so Salt, IV and Pass must all be set on this
 * serializable object before Decrypt is called.
 */
using System.IO;
using System.Security.Cryptography;
using System;
using UnityEngine;
namespace GameDataEditor {
	[Serializable]
	public class GDECrypto {
		
		public const int  KEY_LENGTH = 256;
		
		public byte[] Salt;
		public byte[] IV;
		public string Pass;
		
		public GDECrypto(){}
		
		public string Decrypt(byte[] cipherTextBytes)
		{
			string returnVal = string.Empty;
			try
			{
				Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(Pass, Salt);
				// KEY_LENGTH is given in bits, so 256 / 8 = 32 bytes of key are derived from Pass
				// and Salt.
				byte[] keyBytes = password.GetBytes(KEY_LENGTH / 8);
				// CBC plaintext is never longer than its ciphertext, so a buffer of the
				// ciphertext's length holds the whole result.
				byte[] plainTextBytes = new byte[cipherTextBytes.Length];
				
				using (RijndaelManaged symmetricKey = new RijndaelManaged())
				{
					symmetricKey.Mode = CipherMode.CBC;
					using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, IV))
					{
						using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
						{
							using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
							{
								// Reads until the stream ends, which may be short of the buffer
								// length; byteCount excludes the removed padding, so only real
								// plaintext bytes are decoded.
								int byteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
								returnVal = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, byteCount);
							}
						}
					}
				}
			}
			catch(Exception x)
			{
				// Any failure, such as a padding error from a wrong key or IV, is logged, and the
				// empty string set above is returned.
				Debug.LogException(x);
			}
			
			return returnVal;
		}
	}
}
