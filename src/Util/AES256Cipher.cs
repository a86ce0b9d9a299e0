/*
 * Runs AES (Rijndael with a 128-bit block) in CBC mode with PKCS7 padding over strings or byte
 * arrays. The key string's UTF-8 bytes are the key, and every call builds a fresh cipher with the
 * same 16-byte IV, so AES_decrypt_byte reverses either encrypt method. A null key turns every
 * method into a passthrough: the string encoder returns plain UTF-8, and the byte methods return
 * their input array.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;


namespace Util
{
	internal class AES256Cipher
	{

		public static byte[] AES_encrypt(string Input, string key){
			if (key == null) {
				return Encoding.UTF8.GetBytes(Input);
			}
			else {
				var aes = new RijndaelManaged();
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				// A key of 32 single-byte characters gives the 256 bits that KeySize states. A
				// byte length that AES does not accept makes this assignment throw.
				aes.Key = Encoding.UTF8.GetBytes(key);
				aes.IV = new byte[16];
				
				var Encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
				byte[] encrypted;
				using (var mStream = new MemoryStream()) {
					using (var cStream = new CryptoStream(mStream, Encryptor, CryptoStreamMode.Write)) {
						byte[] xxx = Encoding.UTF8.GetBytes(Input);
						cStream.Write(xxx, 0, xxx.Length);
					}
					// ToArray is read only after the CryptoStream is disposed, because disposing
					// writes the final padded block; reading inside the using block would miss it.
					encrypted = mStream.ToArray();
				}
				
				
				return encrypted;
			}
		}
		
		public static byte[] AES_encrypt_byte(byte[] input, string key){
			if (key == null) {
				return input;
			}
			else {
				var aes = new RijndaelManaged();
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = Encoding.UTF8.GetBytes(key);
				aes.IV = new byte[16];
				
				var Encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
				byte[] encrypted;
				using (var mStream = new MemoryStream()) {
					using (var cStream = new CryptoStream(mStream, Encryptor, CryptoStreamMode.Write)) {
						byte[] xxx = input;
						cStream.Write(xxx, 0, xxx.Length);
					}
					encrypted = mStream.ToArray();
				}
				
				return encrypted;
			}
		}
		
		
		public static string AES_decrypt(byte[] Input, string key){
			return Encoding.UTF8.GetString(AES_decrypt_byte(Input, key));
		}
		
		public static byte[] AES_decrypt_byte(byte[] Input, string key){
			if (key == null) {
				return Input;
			}
			else {
				var aes = new RijndaelManaged();
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = Encoding.UTF8.GetBytes(key);
				aes.IV = new byte[16];
				var Decryptor = aes.CreateDecryptor();
				byte[] decrypted;
				using (var mStream = new MemoryStream()) {
					using (var cStream = new CryptoStream(mStream, Decryptor, CryptoStreamMode.Write)) {
						byte[] xxx = Input;
						cStream.Write(xxx, 0, xxx.Length);
					}
					decrypted = mStream.ToArray();
				}
				
				return decrypted;
			}
		}
	}

}
