/*
 * Loads country entries from the JSON resource Data/iso3166-1 into a static list and looks them up
 * by two-letter code. Initialize must run before either lookup, because the list is null until
 * then. Each call to Initialize builds a fresh list.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Data for country code
/// </summary>
public class CountryCodeData
{
    public int nCode = 0;
    public string name = "";
    public string a2Code = "";
    public string spriteName = "";

    public CountryCodeData()
    {

    }
}

public class CountryCodeDatabase : MonoBehaviour
{
    private static List<CountryCodeData> countryCodeDatas = null;

    public static bool Initialize()
    {
        try
        {
            return Initialize(JsonMapper.ToObject((Common.ResourceLoad("Data/iso3166-1", FileType.json) as TextAsset).text));
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Expects an object with a countryCode array whose items carry nCode, name, a2Code and
    /// spriteName. A malformed entry throws and the error is rethrown, leaving the list with the
    /// entries added before the failure.
    /// </summary>
    public static bool Initialize(JsonData jsData)
    {
        try
        {
            countryCodeDatas = new List<CountryCodeData>();

            JsonData jsonData = jsData["countryCode"];
            Debug.Log(string.Format("Start CountryCodeData. Total Count [{0}] (Data/countryCode)", jsonData.Count));

            for (int i = 0; i < jsonData.Count; i++)
            {
                CountryCodeData data = new CountryCodeData();
                data.nCode = (int)jsonData[i]["nCode"];
                data.name = (string)jsonData[i]["name"];
                data.a2Code = ((string)jsonData[i]["a2Code"]).ToUpper();
                data.spriteName = (string)jsonData[i]["spriteName"];

                countryCodeDatas.Add(data);
            }

            Debug.Log(string.Format("Complete CountryCodeData. Total Count [{0}] (Data/countryCode).", jsonData.Count));
        }
        catch
        {
            throw;
        }
        return true;
    }

    /// <summary>
    /// Searches the list in order and compares both sides in upper case. With duplicate codes the
    /// first entry wins, and an unknown code gives null.
    /// </summary>
    public static CountryCodeData GetCountryCodeData(string a2Code)
    {
        for (int i = 0; i < countryCodeDatas.Count; i++)
        {
            if (countryCodeDatas[i].a2Code.ToUpper() == a2Code.ToUpper())
            {
                return countryCodeDatas[i];
            }
        }
        return null;
    }

    public static string GetNationalFlagName(string a2Code)
    {
        for (int i = 0; i < countryCodeDatas.Count; i++)
        {
            if (countryCodeDatas[i].a2Code.ToUpper() == a2Code.ToUpper())
            {
                return countryCodeDatas[i].spriteName;
            }
        }
        // An unknown code gives the string "none" rather than null.
        return "none";
    }
}
