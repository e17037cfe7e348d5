using UnityEngine;

public class AnimationEventCaller : MonoBehaviour {

    public void OnEndAnimation()
    {
        Common.InGmaeManager.OnForceEndProcess();
    }


    /// <summary>
    /// The param is "prefabName,px,py,pz,rx,ry,rz": seven comma-separated fields, positions local
    /// to this object and rotation in Euler degrees.
    /// </summary>
    public void OnRunParticle(string param)
    {
        string[] paramss = param.Split(',');

        // float.Parse uses the current culture, so a comma-decimal locale would misread these
        // fields; fewer than seven fields throws.
        Vector3 position = new Vector3(float.Parse(paramss[1]), float.Parse(paramss[2]), float.Parse(paramss[3]));
        Quaternion rotation = Quaternion.Euler(float.Parse(paramss[4]), float.Parse(paramss[5]), float.Parse(paramss[6]));
        // The effect is parented to this transform, so it follows the animated object.
        GameObject go = Instantiate(Common.ResourceLoad("Prefabs/Effect/" + paramss[0], FileType.prefab), transform) as GameObject;
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;

    }
}
