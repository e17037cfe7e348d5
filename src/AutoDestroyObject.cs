/*
 * Destroys its own GameObject delayTime seconds after Start runs.
 */
using UnityEngine;

public class AutoDestroyObject : MonoBehaviour
{
    public float delayTime;

    void Start()
    {
        Destroy(this.gameObject, delayTime);
    }
}
