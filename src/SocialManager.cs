using EasyMobile;
using UnityEngine;

/// <summary>
/// Starts the social SDK (EasyMobile's runtime) at launch; signing in is LoginManager's, on the
/// player's request.
/// </summary>
public class SocialManager : MonoBehaviour
{
    private static SocialManager _instance;

    public static SocialManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(SocialManager)) as SocialManager;

                if (!_instance)
                {
                    GameObject container = new GameObject();
                    container.name = "SocialManager";

                    _instance = container.AddComponent(typeof(SocialManager)) as SocialManager;
                    DontDestroyOnLoad(container);
                }
            }
            return _instance;
        }
    }

    public void Initialize()
    {
        if (!RuntimeManager.IsInitialized())
            RuntimeManager.Init();
    }
}
