/*
 * Each time the object is enabled, hides it after delayTime seconds; a delayTime of zero skips
 * this.
 */
using UnityEngine;

public class AutoDeactive : MonoBehaviour
{
    public float delayTime;

    void OnEnable()
    {
        if (delayTime == 0)
        {
            return;
        }

        Invoke("OnDeactive", delayTime);
    }

    void OnDeactive()
    {
        this.gameObject.SetActive(false);
    }
}
