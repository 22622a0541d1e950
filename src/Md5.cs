/*
 * Hashes a string with MD5 over its UTF-8 bytes and returns the digest as lowercase hex.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Md5 {

 	public Md5() {
	}

	public static string hash(string strToHash) {
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToHash);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes back to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++) {
			// ToString(b, 16) drops leading zeros, so 0x0a gives "a" and the pad makes "0a"; 16
			// bytes give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}

}
