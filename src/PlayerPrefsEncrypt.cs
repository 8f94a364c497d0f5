/*
 * Stores one PlayerPrefs value per PlayerPrefsEncrypt instance and reads it back as typed values.
 * When IsLocal is true, Current holds Base64 ciphertext from Encrypted, and the setters write it
 * to PlayerPrefs. When IsLocal is false, Current holds plain text and the setters only change
 * memory. Init must run before any getter, because the getters parse or decrypt Current. Lists are
 * stored as a JSON array of objects with ItemId and count, and the literal string "null" stands
 * for an empty list.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using RestSharp;
[Serializable]
public class PlayerPrefsEncrypt
{
	public string Key;
	public bool IsLocal;

	/// <summary>
	/// Holds either ciphertext or plain text, depending on IsLocal; each getter reads it in the
	/// same mode it was written in.
	/// </summary>
	public string Current;

	private Encrypted encrypted=new Encrypted();

	public PlayerPrefsEncrypt(string key , bool isLocal)
	{
		IsLocal=isLocal;
		Key=key;
	}

	public void DeleteKey()
	{
		PlayerPrefs.DeleteKey(Key);
	}

	public void Init(string  Def)
	{
		if (IsLocal)
		{
			// The default is encrypted too, so the decrypting getters read it the same way as a
			// stored value.
			Current=PlayerPrefs.GetString(Key , encrypted.Encrypt(Def));
		}
		else
		{
			Current=PlayerPrefs.GetString(Key , Def);
		}
	}

	public void Set (object x)
	{
		Current=x.ToString();
		// On the non-local path nothing is written to PlayerPrefs; the value lives only in
		// Current.
		if (IsLocal)
		{
			Current=encrypted.Encrypt(x.ToString());

			PlayerPrefs.SetString(Key , Current);
		}
	}

	public long GetLong()
	{

		if (IsLocal)
		{
			// The local path parses through int, so the stored text must fit an int before it is
			// widened to long.
			return encrypted.DecryptToInt(Current);
		}
		else
		{
			return long.Parse(Current);
		}
	}

	public int GetInt()
	{

		if (IsLocal)
		{
			return encrypted.DecryptToInt(Current);
		}
		else
		{
			return int.Parse(Current);
		}
	}

	public bool GetBool()
	{

		if (IsLocal)
		{
			return encrypted.DecryptToBool(Current);
		}
		else
		{
			return bool.Parse(Current);
		}

	}

	public float GetFloat()
	{

		if (IsLocal)
		{
			return encrypted.DecryptToFloat(Current);
		}
		else
		{
			return float.Parse(Current);
		}
	}

	public string GetString ()
	{
		if (IsLocal)
		{
			return encrypted.DecryptToString(Current);
		}else
		{
			return Current;
		}
	}


	public List<ListNode> GetList()
	{
		List<ListNode> value = new List<ListNode> ();
		string Data = Current;
		if ( IsLocal )
			Data  = encrypted.DecryptToString(Current);
		// The plain string "null" marks an empty list and gives an empty result instead of being
		// parsed.
		if (Data != "null")
		{
			var parsed = JSONNode.Parse(Data);

			for (int i = 0; i < parsed.Count; i++)
			{
				ListNode t=new ListNode ();
				t.ItemId=parsed [i] ["ItemId"].Value;
				t.count=parsed [i] ["count"].AsInt;
				value.Add (t);
			}
		}
		return value;
	}

	public string GetListStr()
	{
		string value = "";
		string Data = Current;
		if ( IsLocal )
			Data  = encrypted.DecryptToString(Current);
		if (Data != "null")
		{
			var parsed = JSONNode.Parse(Data);

			for (int i = 0; i < parsed.Count; i++)
			{
				ListNode t=new ListNode ();
				t.ItemId=parsed [i] ["ItemId"].Value;
				t.count=parsed [i] ["count"].AsInt;


				// Only ItemId is kept and counts are dropped, so ids a and b give "a,b" with no
				// trailing comma.
				value +=t.ItemId;
				if ( i < parsed.Count - 1 )
					value +=",";

			}
		}

		return value;
	}

	public void SetList(List<ListNode> Valuelist)
	{

		JsonArray jsonArray = new JsonArray(); 

		for (int i = 0; i < Valuelist.Count; i++)
		{
			JsonObject jsonObject = new JsonObject();
			jsonObject.Add("ItemId", Valuelist[i].ItemId);
			jsonObject.Add("count", Valuelist[i].count);
			jsonArray.Add(jsonObject);

		}


		if (IsLocal)
		{
			Current=encrypted.Encrypt(jsonArray.ToString());
			PlayerPrefs.SetString(Key , Current);

		}
		else
		{
			Current=jsonArray.ToString();
		}

	}

	/// <summary>
	/// Builds the same JSON shape as SetList from comma-separated ids, each with count 1. Empty or
	/// "null" input sets Current to "null" without writing PlayerPrefs.
	/// </summary>
	public void SetListFromstring(string s)
	{
		if (s!="" && s!= "null")
		{	


			var itemIds = s.Split(','); 

			JsonArray jsonArray = new JsonArray(); 

			for (int i = 0; i < itemIds.Length; i++)
			{
				JsonObject jsonObject = new JsonObject();
				jsonObject.Add("ItemId",itemIds[i]);
				jsonObject.Add("count", 1);
				jsonArray.Add(jsonObject);

			}


			if (IsLocal)
			{
				Current=encrypted.Encrypt(jsonArray.ToString());
				PlayerPrefs.SetString(Key , Current);
			}
			else
			{
				Current=jsonArray.ToString();
			}

		}
		else
		{
			Current="null";
		}

	}

}


[Serializable]
public class ListNode
{
	public string ItemId;
	public int count;
	public ListNode(){}

	public ListNode(string id,int n)
	{
		this.ItemId=id;
		this.count=n;

	}
}


/// <summary>
/// Encrypts strings to Base64 with Rijndael in CBC mode. A 256-bit key is derived by PBKDF2 from a
/// fixed password and salt, and the IV is fixed, so the same plain text always gives the same
/// ciphertext.
/// </summary>
public class Encrypted {

	private static string Key = "";

	public void  SetKey(string txt)
	{
		Key = txt;
		cspParams = new CspParameters();
	}

	private CspParameters cspParams = new CspParameters();

	public int DecryptToInt (string txt)
	{
		string s = DecryptToString (txt);
		return int.Parse (s);
	}

	public bool DecryptToBool (string txt)
	{
		string s = DecryptToString (txt);
		return bool.Parse (s);
	}

	public float DecryptToFloat (string txt)
	{
		string s = DecryptToString (txt);
		return float.Parse (s);
	}

	private static readonly string  PasswordHash = "yourkey1";   
	private static readonly string  SaltKey = "yourkey2";    
	private static readonly string VIKey =   "YOUR_16CHAR_IV__";


	public string Encrypt(string plainText)

	{
		Key = "YOUR_KEY";

		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);  

		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);   
		// Zero padding fills the last 16-byte block with zero bytes; for example, "42" becomes one
		// block and a 24-character Base64 string.
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };   
		var encryptor = symmetricKey.CreateEncryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));   
		byte[] cipherTextBytes;    
		using (var memoryStream = new System.IO.MemoryStream())   
		{   
			using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))   
			{    
				cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);   
				cryptoStream.FlushFinalBlock();    
				cipherTextBytes = memoryStream.ToArray();    
				cryptoStream.Close();   
			}   
			memoryStream.Close();   
		}   
		return Convert.ToBase64String(cipherTextBytes);  
	}  

	public string DecryptToString(string encryptedText)   
	{
		Key = "YOUR_KEY";

		byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);  
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);  
		// No padding is used on decrypt, so the zero bytes added by Encrypt stay in the output and
		// are stripped from the string afterwards.
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };  
		var decryptor = symmetricKey.CreateDecryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));   
		System.IO.MemoryStream ms = new System.IO.MemoryStream(cipherTextBytes);
		CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

		byte[] plainTextBytes = new byte[cipherTextBytes.Length];

		int decryptedByteCount = cs.Read(plainTextBytes, 0, (plainTextBytes.Length));

		ms.Close();

		cs.Close();

		// Trailing NUL characters are trimmed, so plain text that itself ended in NUL comes back
		// without them.
		return System.Text.Encoding.UTF8.GetString(plainTextBytes, 0 , decryptedByteCount).TrimEnd("\0".ToCharArray());
	}

}
