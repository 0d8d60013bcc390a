/*
 * Keeps three static 80-slot ownership arrays (kombi, kaski, narty), fills each from its
 * PlayerPrefs string in Awake, and writes each back only when its own save method is called.
 * Md5Sum is a separate string helper.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class starter : MonoBehaviour {
	//owned equipment, 1 = owned; item N sits at index N-1
	public static int[] kombi = new int[80], kaski = new int[80], narty = new int[80];
	//leaderboard per hill, picked with 55-Application.loadedLevel
	public static string[] leads = Enumerable.Range(0, 56).Select(i => "YOUR_LEADERBOARD_ID_" + i).ToArray();

	void Awake () {
		kombi = load("kombi");
		kaski = load("kaski");
		narty = load("narty");
	}

	static int[] load(string key) {
		// When StrToObject gives null, a fresh array of 80 zeros is used, so nothing is owned.
		return Helpers.StrToObject<int[]>(PlayerPrefs.GetString(key)) ?? new int[80];
	}

	public static void saveKombi() {
		PlayerPrefs.SetString("kombi", Helpers.ObjectToStr(kombi));
	}

	public static void saveKaski() {
		PlayerPrefs.SetString("kaski", Helpers.ObjectToStr(kaski));
	}

	public static void saveNarty() {
		PlayerPrefs.SetString("narty", Helpers.ObjectToStr(narty));
	}

	/// <summary>
	/// Hashes the UTF-8 bytes of the string and returns the 16-byte digest as 32 lowercase hex
	/// digits.
	/// </summary>
	public static string Md5Sum(string strToEncrypt) {
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt)));
	}
}
