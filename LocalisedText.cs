using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using System;

public class LocalisedText
{
	public string m_CurrentLanguage = string.Empty;
	public string m_DefaultLocale = string.Empty;
	protected Dictionary<string, string> m_Dictionary;
	protected Dictionary<string, string> m_Tags;
	protected Dictionary<string, Dictionary<string, string>> m_Languages;
	protected string[] m_AvailableLanguages;
	public string m_NativeLanguageName = string.Empty;
	private const string LOCALESAVEKEY = "LOCALE";
	public static LocalisedText instance;
	public static LocalisedText GetInstance()
	{
		if (instance == null) 
		{
			instance = new LocalisedText("en");
		}		
		return instance;
	}	
	
	public LocalisedText(string DefaultLocale)
	{
		m_DefaultLocale = DefaultLocale;
		m_Dictionary = new Dictionary<string, string>();
		m_Tags = new Dictionary<string, string>();
		m_Languages = new Dictionary<string, Dictionary<string, string>>();
		
		// read the localization file
		
		try
		{
			UnityEngine.Object[] dataFiles = Resources.LoadAll("Languages");
			m_AvailableLanguages = new string[dataFiles.Length];
			
			int count = 0;
			// Every asset in Resources/Languages must be a TextAsset of JSON; the file name
			// becomes the language tag. Only string values are kept, so nested objects and numbers
			// are dropped.
			foreach (TextAsset dataFile in dataFiles)
			{
				Dictionary<string, object> data = Json.Deserialize(dataFile.text) as Dictionary<string, object>;
				// A file that is not a JSON object is skipped, and the other languages still load.
				if (data == null) continue;
				Dictionary<string, string> dict = new Dictionary<string, string>();
				foreach(string key in data.Keys)
				{
					object _Data;
					if ((data.TryGetValue(key, out _Data)) && (_Data.GetType() == typeof(string)))
					{
						dict.Add(key, (string)_Data);
					}
				}
				m_AvailableLanguages[count] = dataFile.name;
				count ++;
				m_Languages.Add(dataFile.name, dict);
			}
			Array.Resize(ref m_AvailableLanguages, count);
			
			
		} 
		catch (Exception e)
		{
			Debug.Log("Error initializing Localizer " + e.Message);
			Debug.Log(e.StackTrace);
		}
		if (PlayerPrefs.HasKey(LOCALESAVEKEY))
		{
			SetLanguage(PlayerPrefs.GetString(LOCALESAVEKEY));
		}
		else
		{
			SetLanguage(m_DefaultLocale);
		}
		
	}
	
	/// <summary>
	/// Empty only if SetLanguage never ran, since every path through it sets a language.
	/// </summary>
	public bool IsValid()
	{
		return m_CurrentLanguage.Length > 0;
	}
	
	/// <summary>
	/// This function will select from the available localisations the next one in the list
	/// </summary>
	public void SelectNextLanguage()
	{
		for (int i =0 ; i < m_AvailableLanguages.Length; i++)
		{
			if (m_AvailableLanguages[i] == m_CurrentLanguage)
			{
				// Wraps around: with three languages, moving on from the third selects the first.
				if (i == m_AvailableLanguages.Length - 1)
				{
					SetLanguage(m_AvailableLanguages[0]);
				}
				else
				{
					SetLanguage(m_AvailableLanguages[i+1]);
				}
				return;
			}
		}
	}
	
	public bool SetLanguage(string _Language)
	{
		if (m_Languages.ContainsKey(_Language))
		{
			m_NativeLanguageName = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(_Language).NativeName;
			m_CurrentLanguage = _Language;
			PlayerPrefs.SetString(LOCALESAVEKEY, m_CurrentLanguage);
			PlayerPrefs.Save();
            Tools.UpdateGUISkinDefaultFont(m_CurrentLanguage);
            return true;
		}
		else if (_Language.Length > 2)
		{
			// something like sw-kc will not solve if we just use the xml language code
			// if not located, lets try 2 first letters and test them
			// as they got the same language, it would boost the load of language for someone who use a more elaborated language but that game or the language file does not exist of similar
			
			string[] splitted = _Language.Split(new char[] { '-' });
			string twoCode = splitted[0];
			if (m_Languages.ContainsKey(twoCode))
			{
				m_CurrentLanguage = twoCode;
				m_NativeLanguageName = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(twoCode).NativeName;
				PlayerPrefs.SetString(LOCALESAVEKEY, m_CurrentLanguage);
				PlayerPrefs.Save();
                Tools.UpdateGUISkinDefaultFont(m_CurrentLanguage);
                return true;
			}
			
			//well lets test the other way around and if we get some match, well the code is still wrong, but hey, we fucking speak the same language..or so :P
			foreach (string key in m_Languages.Keys)
			{
				if (key.Length > 2)
				{
					// language name should be more than 2 to do this, lets speed up a bit to avoid useless routines many times
					string[] splitted2 = key.Split(new char[] { '-' });
					string twoCode2 = splitted2[0];
					if (twoCode == twoCode2)
					{
						m_CurrentLanguage = key;
						m_NativeLanguageName = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(key).NativeName;
						PlayerPrefs.SetString(LOCALESAVEKEY, m_CurrentLanguage);
						PlayerPrefs.Save();
                        Tools.UpdateGUISkinDefaultFont(m_CurrentLanguage);
                        return true;

					}
				}
			}
		}
		// fallback
		m_CurrentLanguage = m_DefaultLocale;
		m_NativeLanguageName = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(m_DefaultLocale).NativeName;
		PlayerPrefs.SetString(LOCALESAVEKEY, m_CurrentLanguage);
		PlayerPrefs.Save();
        Tools.UpdateGUISkinDefaultFont(m_CurrentLanguage);
        return false;
	}
	
	public void SetTag(string _Tag, string _Value)
	{
		m_Tags[_Tag]= _Value;
	}
	
	public void ClearTag(string _Tag)
	{
		m_Tags.Remove(_Tag);
	}
	
	public string GetTag(string _Tag)
	{
		string _Value;
		if (m_Tags.TryGetValue(_Tag, out _Value))
		{
			return _Value;
		}
		return string.Empty;
	}
	
	public string Get(string _UID)
	{
		string result;
		// An empty string in the current language counts as untranslated and falls through to the
		// default locale, where an empty value is returned as it is. If neither has the key, the
		// key itself is shown.
		if(m_Languages[m_CurrentLanguage].TryGetValue(_UID, out result) && result != string.Empty)
		{
			return result;
		}
		
		if(m_Languages[m_DefaultLocale].TryGetValue(_UID, out result))
		{
			return result;
		}
		
		return _UID;
	}
	
	
	///<summary>
	/// gets the indicated localized string and pass the tags directly without the need to set and free
	/// use like this
	/// MyLocMgr.GetTagged("MyTag", "tag1", "value", "tag2", "value2", ...);
	///</summary>
	public string GetTagged(string _UID, params string[] _Params)
	{
		string _Result = Get(_UID);
		
		if (_Params != null && _Params.Length > 0)
		{
			// Parameters are read in name/value pairs; with an odd count the last name has no
			// value and is ignored. A passed tag overwrites any tag of the same name set earlier
			// with SetTag.
			for (int i = 0; i < _Params.Length-1; i += 2)
			{
				SetTag(_Params[i], _Params[i+1]);
			}
		}
		 
		
		// Placeholders are written as {name}; the name is trimmed, so "{ name }" matches the tag
		// "name". A tag that is empty or unset stops all further replacement, leaving that
		// placeholder and any later ones in the text.
		int Start = _Result.IndexOf('{');
		while (Start >= 0)
		{
			// The first closing brace after the opening one; a stray '}' before it is plain text.
			int End = _Result.IndexOf('}', Start);
			if (End < Start)
			{
				// this means that there is an unclosed tag
				throw (new Exception("Missing end of tag"));
			}
			
			string Marker	=	_Result.Substring(Start, End - Start + 1);
			string Tag		= 	Marker.Substring(1, Marker.Length -2).Trim();

			string Value = GetTag(Tag);
			if (Value.Length > 0)
			{
				_Result = _Result.Replace(Marker, Value);
			}
			else
			{
				// current's tag not there, exit bail
				break;	
			}
			Start = _Result.IndexOf('{');
		}
		
		
		// Remove all tags passed as parameters
		if (_Params != null && _Params.Length > 0)
		{
			// Passed tags are cleared even if they were set earlier with SetTag, but a thrown
			// "Missing end of tag" skips this cleanup and leaves them set.
			for (int i = 0; i < _Params.Length-1; i += 2)
			{
				ClearTag(_Params[i]);
			}
		}
		
		return _Result;
	}
}
