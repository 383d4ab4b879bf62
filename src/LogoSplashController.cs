/*
 * Runs the startup splash and a one-time migration of saved settings. A coroutine waits 1.5 ×
 * SplashTime, hides the logo, waits 0.5 × SplashTime and switches to the menu state; with the
 * default of 2 that is 3 s then 1 s. The migration reads an XML preferences file from the app's
 * data folder, strips its declaration, parses it and copies each entry into PlayerPrefs by type.
 * DebugPref logs each step.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class LogoSplashController : MonoBehaviour
{
	public GameObject LogoScreen;

	public float SplashTime = 2f;

	public Text DebugPref;

	private void Start()
	{
		RootGameController.GetController();
		IAPHelper.GetInstance();
		StartCoroutine(SimulateSplash());
		if (PlayerPrefs.GetInt("OldPrefChecked", 0) == 0)
		{
			CheckOldData();
		}
		else
		{
			DebugPref.text = "Old data already applied";
		}
	}

	private void CheckOldData()
	{
		// The flag is set before reading, so the migration is attempted at most once even if it
		// throws.
		PlayerPrefs.SetInt("OldPrefChecked", 1);
		string path = "/data/data/" + Application.identifier + "/shared_prefs/";
		string fileName = "Cocos2dxPrefsFile.xml";
		try
		{
			DebugPref.text = "Checking Old pref ...";
			string saveData = System.IO.File.ReadAllText(path + fileName);
			saveData = RemoveXmlHeader(saveData);
			DebugPref.text += "\nText Fetched...Data:\n" + saveData;
			XmlDocument xml = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched.
			xml.XmlResolver = null;
			xml.LoadXml(saveData);
			DebugPref.text += "\nXML Loaded ...Data Count:\n" + xml.FirstChild.ChildNodes.Count;
			foreach (XmlNode data in xml.FirstChild.ChildNodes)
			{
				// A child without a name attribute throws, and the catch abandons every entry
				// still unread. A string holds its value as the element's text.
				ProcessSaveData(data.Name, data.Attributes["name"].Value, data.Attributes["value"] != null ? data.Attributes["value"].Value : data.InnerText);
			}
			DebugPref.text += "\nSucessfully Applied ...";
		}
		catch (Exception)
		{
			DebugPref.text += "\nERROR: Native Exception for path = " + path + fileName;
			DebugPref.color = Color.red;
		}
	}

	private string RemoveXmlHeader(string t)
	{
		char[] a = t.ToCharArray();
		int indexHeadStart = -1;
		int indexHeadEnd = -1;
		for (int i = 0; i < t.Length; i++)
		{
			if (indexHeadStart < 0)
			{
				if (a[i] == '<' && a[i + 1] == '?')
				{
					indexHeadStart = i;
				}
			}
			else if (a[i] == '?' && a[i + 1] == '>')
			{
				indexHeadEnd = i + 1;
				break;
			}
		}
		// indexHeadEnd points at '>', and +2 skips it plus one more character. For example, "<?xml
		// ...?>\n<map>" returns "<map>".
		return t.Substring(indexHeadEnd + 2, t.Length - (indexHeadEnd + 2));
	}

	private void ProcessSaveData(string dataType, string key, string val)
	{
		DebugPref.text += "\nType: " + dataType + "   Key: " + key + "   value: " + val;
		// The element name selects the type. A boolean stores 1 or 0 only if its value contains
		// "true" or "false"; otherwise nothing is stored.
		if (dataType.Equals("boolean"))
		{
			if (val.Contains("true"))
			{
				PlayerPrefs.SetInt(key, 1);
			}
			else if (val.Contains("false"))
			{
				PlayerPrefs.SetInt(key, 0);
			}
		}
		else if (dataType.Equals("int"))
		{
			int intValue;
			// A failed parse leaves 0, and that 0 is still stored.
			int.TryParse(val, out intValue);
			PlayerPrefs.SetInt(key, intValue);
		}
		else if (dataType.Equals("float"))
		{
			float floatValue;
			// The invariant culture parses "1.5" the same way on every device locale.
			float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
			PlayerPrefs.SetFloat(key, floatValue);
		}
		else
		{
			PlayerPrefs.SetString(key, val);
		}
	}

	private IEnumerator SimulateSplash()
	{
		yield return new WaitForSeconds(SplashTime * 1.5f);
		LogoScreen.SetActive(false);
		yield return new WaitForSeconds(SplashTime * 0.5f);
		RootGameController.GetController().ChangeState(RootGameController._GAME_STATE.MENU);
		yield return null;
	}
}
