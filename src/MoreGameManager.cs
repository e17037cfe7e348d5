/*
 * Downloads a cross-promotion configuration as JSON, decides by chance whether to use it, and
 * loads the promotion images, caching each one on disk. Initialize is a coroutine. It fetches the
 * JSON from GameDataBase's moreGameURL and stops early if this app's identifier is on the deny
 * list. It then rolls against RATE; on success it fills the six header image URL fields and builds
 * moreGamePackages, filtered by the user's country code. Every image is then resolved from the
 * cache file or by download, one request at a time. isDownloadComplete turns true only when the
 * coroutine reaches its end, so callers wait on it before reading the textures or the list.
 */
using System.Collections.Generic;

using System;
using System.Collections;
using System.Xml.Serialization;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using Assets.Scripts.Common;

#region < 광고 Data >
    /// <summary>
    /// One promoted app read from a PACKAGE entry. The three strings come from the JSON;
    /// itemBGTexture is filled later by Initialize from imageURL, from the disk cache or a
    /// download, and stays null if that download fails.
    /// </summary>
    [Serializable]
    public class MoreGamePackage
    {
        public string           aosPackage;                 // 앱 패캐지
        public string           iosAppID;                   // 앱 ID
        public string           imageURL;                   // 아이템 배경 이미지

        public Texture2D        itemBGTexture;              // 아아템 배경 이미지 Texture 
    }
#endregion

public class MoreGameManager : MonoBehaviour 
{
	private static MoreGameManager _instance;

	/// <summary>
	/// Returns the component already in the scene if there is one. Otherwise it creates a
	/// GameObject holding the component and marks it DontDestroyOnLoad so it survives scene loads;
	/// a component found in the scene is not marked this way here.
	/// </summary>
	public static MoreGameManager Instance
	{
		get 
		{
			if (null == _instance)
			{
				_instance = (MoreGameManager)FindObjectOfType(typeof(MoreGameManager));
				
				if (!_instance)
				{
					GameObject container = new GameObject();
					container.name = "MoreGameManager";
					_instance = (MoreGameManager)container.AddComponent(typeof(MoreGameManager));
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}
    public List<MoreGamePackage> moreGamePackages   = new List<MoreGamePackage>();      // 광고 패캐지 리스트

    /// <summary>
    /// Each header texture is set by Initialize from the matching URL field below; it is left
    /// unchanged when its URL is empty or its download fails.
    /// </summary>
    public Texture2D mainBGTexture;                     // 메인 T 배경
    public Texture2D closeBGTexture;                    // 닫기 T
    public Texture2D moreBGTexture;                     // 더보기 T
    public Texture2D startBGTexture;                    // 시작 T
    public Texture2D itemBackBGTexture;                 // 아이템 배경 T
    public Texture2D gotItTexture;                      // 가지러 가기 T

    /// <summary>
    /// Image URLs are stored without an extension. The file name after the last '/' is the cache
    /// key, and ".png" is appended only when downloading.
    /// </summary>
    public string mainBG_URL;
    public string gotIt_URL;
    public string itemBackBG_URL;
    public string moreBG_URL;
    public string startBG_URL;
    public string closeBG_URL;

    public bool isDownloadComplete;                     // 광고 다운로드 성공 여부

    public IEnumerator Initialize() 
    {
        moreGamePackages.Clear();
        // The old list is emptied and then replaced, so code still holding the previous list sees
        // it empty.
        moreGamePackages    = new List<MoreGamePackage>();          

        WWW www = new WWW(GameDataBase.GetInstance().moreGameURL);            

        yield return www;

		// Parsing runs only when the request has no error. Otherwise no packages are added, and
		// the method goes straight to the image steps with whatever the URL fields already hold.
		if (string.IsNullOrEmpty(www.error) && www.text != null)
		{
            LitJson.JsonData jsonObj = LitJson.JsonMapper.ToObject(www.text);

            // DENY_APPID is a '|'-separated list of app identifiers, each matched exactly against
            // Application.identifier.
            string[] moreGameDenyAppID = ((string)jsonObj["DENY_APPID"]).Split('|');

            // 거부된 AppID는 json을 받지 않음
            for (int i = 0; i < moreGameDenyAppID.Length; i++) 
            { 
                // Returning here skips the rest, so isDownloadComplete stays false for a denied
                // app.
                if(moreGameDenyAppID[i] == Application.identifier) 
                {                    
                    www.Dispose(); 
                    www = null;
                    yield break;
                }
            }


            int rate = (int)jsonObj["RATE"];

            // Random.Range on ints excludes the upper bound, so randomRate is 1 to 99. With RATE
            // 30, rolls 1 to 30 pass, which is 30 of 99. When isFirstShowMoreGame is set,
            // randomRate becomes 0, so any RATE of 0 or more passes.
            int randomRate  = UnityEngine.Random.Range(1, 100);
            if (GameManager.Instance.isFirstShowMoreGame) 
            {
                randomRate = 0;
            }

		    // 확률 조회
		    if(randomRate <= rate )
		    {
                mainBG_URL          = (string)jsonObj["BG_IMG_URL_COL"];
                gotIt_URL           = (string)jsonObj["GOTIT_IMG_URL"];
                itemBackBG_URL      = (string)jsonObj["ICONBACK_IMG_URL"];
                moreBG_URL          = (string)jsonObj["MORE_IMG_URL"];
                startBG_URL         = (string)jsonObj["START_IMG_URL"];        
                closeBG_URL         = (string)jsonObj["X_IMG_URL"];                

                // An entry is skipped if either its Android package or its iOS app ID equals one
                // of the two fixed values below; the rest go through the country filter.
                for(int i = 0 ; i < jsonObj["PACKAGE"].Count ; i ++)
                {
                    if ((string)jsonObj["PACKAGE"][i]["AOS_PACKAGE"] != "com.velrovo.shotingking" && // 더캔트 X
                        (string)jsonObj["PACKAGE"][i]["iOS_APPID"] != "1216518974")                  // 라이트닝 X            
                    {
                        // 국가 거부 조회
                        bool isAllow    = false;
                        bool isDeny     = false;

                        // Both country lists are '|'-separated and are read from the AOS_ keys on
                        // every platform. An empty field splits into one empty string, which the
                        // != "" checks ignore.
                        string[] allowContryCode    = ((string)jsonObj["PACKAGE"][i]["AOS_ALLOW_CONTRY_CODE"]).Split('|');
                        string[] denyContryCode     = ((string)jsonObj["PACKAGE"][i]["AOS_DENY_CONTRY_CODE"]).Split('|');

                        // An allow match wins, because the deny list is checked only when the
                        // user's country is not on the allow list. Example: allow "AA|BB", deny
                        // "AA" and user "AA" gives isAllow true, and the package is kept; with an
                        // empty allow list the same user is denied.
                        for(int j = 0 ; j < allowContryCode.Length ; j ++) 
                        {
                            if (allowContryCode[j] != ""  && 
                                (ObscuredString)allowContryCode[j] == Common.mainUserInfo.countryCode) 
                            {
                                isAllow  = true;
                                break;
                            }
                        }

                        if (isAllow == false)
                        {
                            for(int j = 0 ; j < denyContryCode.Length ; j ++) 
                            {                                
                                if (denyContryCode[j] != "" &&
                                    (ObscuredString)denyContryCode[j] == Common.mainUserInfo.countryCode) 
                                {
                                    isDeny  = true;
                                    break;
                                }
                            }
                        }


                        // A package whose countries match neither list is also kept, so the allow
                        // list does not restrict anything on its own.
                        if (isDeny == false)
                        {                            
                            MoreGamePackage package = new MoreGamePackage();

                            package.aosPackage              = (string)jsonObj["PACKAGE"][i]["AOS_PACKAGE"];
                            package.iosAppID                = (string)jsonObj["PACKAGE"][i]["iOS_APPID"];
                            package.imageURL                = (string)jsonObj["PACKAGE"][i]["IMG_URL"];

                            moreGamePackages.Add(package);
                        }
                    }                    
                }
            }
		}

        www.Dispose(); 
        www = null;

        // Each header image goes through the same steps. Take the file name after the last '/', so
        // "x/y/bg" gives "bg", and look for that file under PatchFileFullPathFromDisk. Download
        // URL + ".png" only when no cached bytes are read. A downloaded image is written to the
        // cache under the name without ".png", so the next run reads it from disk.
        if(mainBG_URL != null && mainBG_URL != "")
        {               
            string imageFileName = mainBG_URL.Substring(mainBG_URL.LastIndexOf('/') + 1, mainBG_URL.Length - mainBG_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            // A null readByte is treated as a cache miss and is what triggers the download below.
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = mainBG_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                // On a failed request the texture field is left as it was and nothing is cached,
                // so the next run tries the download again.
                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    mainBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                // 720x1280 is only the starting size; LoadImage replaces it with the size of the
                // decoded image.
                mainBGTexture                       = new Texture2D(720, 1280);
                mainBGTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }

        // Same cache-or-download steps as the main background, for the gotIt image.
        if(gotIt_URL != null && gotIt_URL != "")
        {               
            string imageFileName = gotIt_URL.Substring(gotIt_URL.LastIndexOf('/') + 1, gotIt_URL.Length - gotIt_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = gotIt_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    gotItTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                gotItTexture                       = new Texture2D(168, 44);
                gotItTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }

        // Same steps for the item back image; its 180x180 starting size is likewise replaced by
        // LoadImage.
        if(itemBackBG_URL != null && itemBackBG_URL != "")
        {   
            string imageFileName = itemBackBG_URL.Substring(itemBackBG_URL.LastIndexOf('/') + 1, itemBackBG_URL.Length - itemBackBG_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = itemBackBG_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    itemBackBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                itemBackBGTexture                       = new Texture2D(180, 180);
                itemBackBGTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }

        // Same steps for the more image.
        if(moreBG_URL != null && moreBG_URL != "")
        {     
            string imageFileName = moreBG_URL.Substring(moreBG_URL.LastIndexOf('/') + 1, moreBG_URL.Length - moreBG_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = moreBG_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    moreBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                moreBGTexture                       = new Texture2D(172, 133);      
                moreBGTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }

        // Same steps for the start image.
        if(startBG_URL != null && startBG_URL != "")
        {    
            string imageFileName = startBG_URL.Substring(startBG_URL.LastIndexOf('/') + 1, startBG_URL.Length - startBG_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = startBG_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    startBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                startBGTexture                       = new Texture2D(412, 133);
                startBGTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }


        // Same steps for the close image, the last header image before the package images.
        if (closeBG_URL != null && closeBG_URL != "")
        {   
            string imageFileName = closeBG_URL.Substring(closeBG_URL.LastIndexOf('/') + 1, closeBG_URL.Length - closeBG_URL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {                      
                string imageURL = closeBG_URL + ".png";

                www = new WWW(imageURL);          

                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    closeBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);
                }

                www.Dispose(); 
                www = null;

                www         = null;
            } 
            else 
            {
                Debug.Log("Load to" + fullPath);
                closeBGTexture                       = new Texture2D(75, 75);
                closeBGTexture.LoadImage(readByte);
            }
            fullPath        = null;
        }

        // Package images use the same cache-or-download steps in list order, one request at a
        // time. A package whose download fails keeps a null itemBGTexture.
        for(int i = 0 ; i < moreGamePackages.Count ; i ++)
        {
            // The file name is cut directly from imageURL, so every kept package needs a non-empty
            // IMG_URL.
            string imageFileName = moreGamePackages[i].imageURL.Substring(moreGamePackages[i].imageURL.LastIndexOf('/') + 1, moreGamePackages[i].imageURL.Length - moreGamePackages[i].imageURL.LastIndexOf('/') - 1);  

            string fullPath = Common.PatchFileFullPathFromDisk + "/" + imageFileName;
          
            byte[] readByte;
            Assets.Scripts.Util.FMUtil.ReadFile(fullPath, out readByte);

            if (readByte == null) 
            {
                string imageURL = moreGamePackages[i].imageURL + ".png";

                www = new WWW(imageURL);      
      
                yield return www;

                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                { 
                    moreGamePackages[i].itemBGTexture = www.texture;
                    Assets.Scripts.Util.FMUtil.WriteFile(www.bytes, fullPath);

                    Debug.Log("Load to" + imageURL);
                }         

                www.Dispose(); 
                www = null;

                fullPath    = null;
                imageURL    = null;  
                www         = null;
            } 
            else 
            {
               Debug.Log("Load to" + fullPath);
               moreGamePackages[i].itemBGTexture                 = new Texture2D(128, 128);                 
               moreGamePackages[i].itemBGTexture.LoadImage(readByte);
            }
        }


        // This line is reached after all image steps even when the JSON request or some downloads
        // failed, so true means the work finished, not that every texture loaded.
        isDownloadComplete = true;
	}
}
