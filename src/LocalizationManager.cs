using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

/* 
 * LocalizationManager reads text from an XML file and exposes it based on a KEY value.
 * It provides a method (GetText) for other objects to retrieve the localized text based on the KEY value.
 */

public class LocalizationManager {

    /// <summary>
    /// Filled lazily by i; init must be called before GetText, or localizedContent is still null.
    /// </summary>
    public static LocalizationManager instance;

    // two-leveled dictionary goes here
    private Dictionary<string, Dictionary<string, string> > localizedContent;

    /// <summary>
    /// Each code must match a field name on the XML node type, because initStrings looks fields up
    /// by these names.
    /// </summary>
    private string[] languages = new string[] { "en","de","fr","es","pt","it","arb"};

    private Dictionary<string, string> unityLanguages = new Dictionary<string, string>();

    public static LocalizationManager i
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationManager();
            }
            return instance;
        }
    }

    private string _currentLanguage = "en";

    public LocalizationManager()
    {
        // Keys are SystemLanguage names, so init accepts Application.systemLanguage.ToString().
        unityLanguages.Add("English", "en");
        unityLanguages.Add("German", "de");
        unityLanguages.Add("French", "fr");
        unityLanguages.Add("Spanish", "es");
        unityLanguages.Add("Portuguese", "pt");
        unityLanguages.Add("Italian", "it");
        unityLanguages.Add("Arabic", "arb");
    }

    public string GetText(string ID)
    {
        try {
            // An unknown ID is logged and returns an empty string rather than throwing.
            return localizedContent[_currentLanguage][ID];
        } catch (KeyNotFoundException ex) {
            Debug.Log (ex.Message);
            return string.Empty;
        }
    }

    public void initStrings()
    {
        // now read the values into the dictionary

        XmlSerializer _localizationSerializer = new XmlSerializer(typeof(XMLLocalizedStringContainer));

        // Loaded from Resources, so the file must sit at Resources/localized_texts/text.
        TextAsset assetTxt = Resources.Load("localized_texts/text") as TextAsset;	
        Stream stream = new MemoryStream(assetTxt.bytes, false);
        XMLLocalizedStringContainer _localizedStrings = _localizationSerializer.Deserialize(stream) as XMLLocalizedStringContainer;
        stream.Close();
        
        for (int i = 0; i < languages.Length; i++)
        {
            Dictionary<string, string> _dictionary = new Dictionary<string, string>();  /// this should create new dictionary every time
            
            string __language = languages[i];
            
            for (int j = 0; j < _localizedStrings.xmlLocalizedStringNodes.Count; j++)
            {
                // access the field in question
                System.Type localizedType = _localizedStrings.xmlLocalizedStringNodes[j].GetType();
                
                System.Reflection.FieldInfo myFieldInfo = localizedType.GetField(__language);
                string __value = (string)myFieldInfo.GetValue(_localizedStrings.xmlLocalizedStringNodes[j]);
                
                // Dictionary.Add throws on a duplicate id in the XML.
                _dictionary.Add(_localizedStrings.xmlLocalizedStringNodes[j].id, __value);  // ID = _eng = "some sentence"
            }
            // add new HashTable of ID and value to _localizedContent
            localizedContent.Add(__language, _dictionary);  // string to KEY
        }
    }

    public static SystemLanguage GetApplicationSystemLanguage()
    {
        // first belows works well only for android
        string _android_locale = "English";
        
        try 
        {
            // Outside Android the Java bridge throws, and the catch falls back to Unity's system
            // language.
            AndroidJavaClass javaLocale = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject javaLocaleDefault = javaLocale.CallStatic<AndroidJavaObject>("getDefault");
            AndroidJavaObject javaUsLocale = javaLocale.GetStatic<AndroidJavaObject>("US");
            
            _android_locale = javaLocaleDefault.Call<string>("getDisplayLanguage", javaUsLocale);
        } catch { return Application.systemLanguage; }
        
        SystemLanguage tryConvert;

        try 
        {
            // The English display name, such as "German", matches the SystemLanguage enum name;
            // any other name becomes Unknown.
            tryConvert = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), _android_locale);
        } catch {
            tryConvert = SystemLanguage.Unknown;
        }
        
        return tryConvert;
    }

    public void init(string currentLanguage)  
    {
        localizedContent = new Dictionary<string, Dictionary<string, string> > ();

        initStrings ();

        string _tmpLanguage = string.Empty;
        
        if (unityLanguages.TryGetValue(currentLanguage, out _tmpLanguage)) {
            _currentLanguage = _tmpLanguage;
        } else {
            // Unmapped languages fall back to English.
            _currentLanguage = "en";
        }
    }

    // used for setting SoftKeyboard mandatory which text is writted right to left
    // anyway, i have tried without it, we will set it for another type of input fields too
    public bool isSetArabic()
    {
        return _currentLanguage == "arb";
    }
}
