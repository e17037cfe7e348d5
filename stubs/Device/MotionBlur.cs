// Stand-in for Standard Assets' MotionBlur image effect (a plain MonoBehaviour; nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour
    {
    }
}
