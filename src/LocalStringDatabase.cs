/*
 * Builds a key-to-text table from the localString resource for a language the caller names,
 * falling back to the English column row by row. Lookups return a placeholder or the key itself
 * when a key is absent, and turn escaped "\n" sequences into real line breaks.
 */
using LitJson;


using System.Collections.Generic;
using UnityEngine;

public class LocalStringDatabase : MonoBehaviour
{
    public static string NOT_FOUND_STRING
    {
        get
        {
            return "[STRING]";
        }
    }

    /// <summary>
    /// Replaces any earlier table. For each row, if reading the requested language column throws,
    /// the English column is stored for that key instead. A repeated StrKey overwrites the earlier
    /// row.
    /// </summary>
    public static bool Initialize(LanguageType langType)
    {

        languages = new Dictionary<string, string>();

        JsonData jsonData = JsonMapper.ToObject((Common.ResourceLoad("Data/localString", FileType.json, true) as TextAsset).text);

        jsonData = jsonData["locallanguageData"];

        Debug.Log(string.Format("Start LanguageData. Total Count [{0}] (Data/locallanguageData)", jsonData.Count));




        for (int i = 0; i < jsonData.Count; i++)
        {
            try
            {
                languages[(string)jsonData[i]["StrKey"]] = (string)jsonData[i][langType.ToString()];
            }
            catch (System.Exception)
            {
                languages[(string)jsonData[i]["StrKey"]] = (string)jsonData[i][LanguageType.English.ToString()];
            }
        }

        Debug.Log(string.Format("Complete LanguageData. Total Count [{0}] (Data/locallanguageData).", jsonData.Count));

        return true;
    }

    public static string GetString(string strKey)
    {
        string result = NOT_FOUND_STRING;
        if (languages != null && languages.ContainsKey(strKey))
        {
            result = languages[strKey];
        }
        // A literal backslash-n in the data becomes a line break, so "A\nB" is displayed on two
        // lines.
        return result.Replace("\\n", "\n");
    }

    public static string GetStringOrOrgString(string strKey)
    {
        string result = NOT_FOUND_STRING;
        if (languages != null && languages.ContainsKey(strKey))
        {
            result = languages[strKey];
        }

        // The key itself is also returned when the stored text equals the "[STRING]" placeholder.
        if (result == NOT_FOUND_STRING)
        {
            return strKey;
        }
        else
        {
            return result.Replace("\\n", "\n");
        }
    }

    static Dictionary<string, string> languages;
}
