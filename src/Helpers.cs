/*
 * Static helpers turn serializable objects into Base64 text and back, and keep the player's cash
 * in PlayerPrefs. The amount is stored under "earnedCash", and an MD5 digest of the amount plus a
 * fixed suffix is stored under "earnedHash". loadCash accepts the stored amount only when the
 * digest matches; otherwise it rewrites both keys with the default of 100. saveCash calls loadCash
 * first, so every save checks the stored value, and may reset it, before adding.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;
using System;
using UnityEngine.UI;

public class Helpers : MonoBehaviour {
	public static string ObjectToStr<T>(T _saveMe)
	{
	    BinaryFormatter formatter = new BinaryFormatter();
	    MemoryStream memStream = new MemoryStream();
	
	    formatter.Serialize(memStream, _saveMe);
	
	    return Convert.ToBase64String(memStream.ToArray());
	}
	
	public static T StrToObject<T>(string _data) where T : class
	{
	    if (!string.IsNullOrEmpty(_data))
	    {
	        BinaryFormatter formatter = new BinaryFormatter();
	        T result = null;
			
	        // A decode or deserialize failure, or a result that is not a T, yields null.
	        try
	        {
	            MemoryStream memStream = new MemoryStream(Convert.FromBase64String(_data));
	
	            result = formatter.Deserialize(memStream) as T;
	        }
	        catch (Exception)
	        {
	            result = null;
	        }
			
	        return result;
	    }
		
	    return null;
	}
	
	public static int loadCash(){
		int earned = 100;
		
		if(PlayerPrefs.HasKey("earnedHash"))
		{
			string loadedKey = PlayerPrefs.GetString("earnedHash");
			// The fallback of 100 covers a hash key that exists without an amount key.
			int loadedCash = PlayerPrefs.GetInt("earnedCash", earned);
			
			string key = starter.Md5Sum(loadedCash.ToString()+"--FDS5432fsd");
			
			if(loadedKey == key)
			{
				earned = loadedCash;
			}
			else
			{
				PlayerPrefs.SetInt ("earnedCash", earned);
				PlayerPrefs.SetString("earnedHash", starter.Md5Sum(earned.ToString()+"--FDS5432fsd"));
				if(GameObject.Find("CreditsText"))
				{
					GameObject.Find("CreditsText").GetComponent<Text>().text = earned.ToString();
				}
			}
		}
		else
		{
			// On first run only the hash is written; the amount key stays unset and 100 is
			// returned.
			PlayerPrefs.SetString("earnedHash", starter.Md5Sum(earned.ToString()+"--FDS5432fsd"));
		}
		
		return earned;
	}
	
	public static void saveCash(int cash){
		int earned = loadCash() + cash;
		// Negative totals are clamped: 50 stored plus -80 saves 0.
		if(earned < 0)
			earned = 0;
		PlayerPrefs.SetString("earnedHash", starter.Md5Sum(earned.ToString()+"--FDS5432fsd"));
		PlayerPrefs.SetInt ("earnedCash", earned);
		if(GameObject.Find("CreditsText"))
		{
			GameObject.Find("CreditsText").GetComponent<Text>().text = earned.ToString();
		}
		
	}
}
