/*
 * Hides its GameObject lifeTime seconds after Start, and again after each Reset call, through
 * Invoke.
 */
using UnityEngine;

public class AudoDelayDeactive : MonoBehaviour
{
    public float lifeTime;

    void Start()
    {
        Invoke("OnDeactive", lifeTime);
    }

    public void Reset()
    {
        Invoke("OnDeactive", lifeTime);
    }

    void OnDeactive()
    {
        this.gameObject.SetActive(false);
    }
}
