/*
 * Keeps the game's main key-to-text table, built from the languageData section of Data/data in the
 * language GameManager.Instance.defalutLanguage names. One overload loads and parses the asset
 * itself; the other takes an already parsed root, which is how GameDataBase.LoadData uses it. Each
 * call rebuilds the whole table, and the getters return either a placeholder or the key when text
 * is missing.
 */
using LitJson;


using System.Collections.Generic;
using UnityEngine;

// 언어 데이터 베이스
public class StringDatabase : MonoBehaviour
{
    public static string NOT_FOUND_STRING
    {
        get
        {
            return "[STRING]";
        }
    }

    /// <summary>
    /// Parses Data/data on its own through Common.ResourceLoad, so the file is read a second time
    /// if GameDataBase has already loaded it.
    /// </summary>
    public static bool Initialize()
    {
        
        languages = new Dictionary<string, string>();

        JsonData jsonData = JsonMapper.ToObject((Common.ResourceLoad("Data/data", FileType.json, true) as TextAsset).text);

        jsonData = jsonData["languageData"];

        Debug.Log(string.Format("Start LanguageData. Total Count [{0}] (Data/LanguageData)", jsonData.Count));




        // If reading the language column throws, including a failure to read GameManager.Instance,
        // the row falls back to its English column.
        for (int i = 0; i < jsonData.Count; i++)
        {
            try
            {
                languages[(string)jsonData[i]["StrKey"]] = (string)jsonData[i][GameManager.Instance.defalutLanguage.ToString()];
            }
            catch (System.Exception)
            {
                languages[(string)jsonData[i]["StrKey"]] = (string)jsonData[i][LanguageType.English.ToString()];
            }
        }

        Debug.Log(string.Format("Complete LanguageData. Total Count [{0}] (Data/LanguageData).", jsonData.Count));

        return true;
    }

    /// <summary>
    /// Uses the root the caller already parsed, so it must receive the whole document, not just its
    /// languageData section. It returns true whenever the loop completes.
    /// </summary>
    public static bool Initialize(JsonData data)
    {

        languages = new Dictionary<string, string>();

        data = data["languageData"];

        Debug.Log(string.Format("Start LanguageData. Total Count [{0}] (Data/LanguageData)", data.Count));




        for (int i = 0; i < data.Count; i++)
        {
            try
            {
                languages[(string)data[i]["StrKey"]] = (string)data[i][GameManager.Instance.defalutLanguage.ToString()];
            }
            catch (System.Exception)
            {
                languages[(string)data[i]["StrKey"]] = (string)data[i][LanguageType.English.ToString()];
            }
        }

        Debug.Log(string.Format("Complete LanguageData. Total Count [{0}] (Data/LanguageData).", data.Count));

        return true;
    }

    /// <summary>
    /// Returns "[STRING]" when the table is not built yet or the key is absent. Escaped "\n"
    /// sequences become line breaks.
    /// </summary>
    public static string GetString(string strKey)
    {
        string result = NOT_FOUND_STRING;
        if (languages != null && languages.ContainsKey(strKey))
        {
            result = languages[strKey];
        }
        return result.Replace("\\n","\n");
    }

    /// <summary>
    /// Returns the key unchanged when there is no text for it, so text the data does not cover
    /// still shows something readable.
    /// </summary>
    public static string GetStringOrOrgString(string strKey)
    {
        string result = NOT_FOUND_STRING;
        if (languages != null && languages.ContainsKey(strKey))
        {
            result = languages[strKey];
        }

        if (result == NOT_FOUND_STRING)
        {
            return strKey;
        }else {
            return result.Replace("\\n", "\n");
        }
    }

    /// <summary>
    /// Null until either Initialize overload runs, and the getters check for that.
    /// </summary>
    static Dictionary<string, string> languages;
    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update()
    {
		
	}
}
