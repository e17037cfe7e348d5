/*
 * Receives animation events on this object. One event passes the end of an animation to the
 * in-game manager; the other spawns an effect prefab under this transform from a comma-separated
 * string.
 */
using System.Globalization;
using UnityEngine;

public class AnimationEventCaller : MonoBehaviour {

    public void OnEndAnimation()
    {
        Common.InGmaeManager.OnForceEndProcess();
    }


    /// <summary>
    /// param is "prefab name,x,y,z,rx,ry,rz". For example, "Spark,0,1.5,0,0,90,0" loads
    /// Prefabs/Effect/Spark and parents it here at local (0, 1.5, 0), turned 90 degrees about Y.
    /// </summary>
    public void OnRunParticle(string param)
    {
        string[] fields = param.Split(',');

        // The fields are read with dot decimals whatever the device's locale; fewer than seven
        // fields throws.
        Vector3 position = new Vector3(float.Parse(fields[1], CultureInfo.InvariantCulture), float.Parse(fields[2], CultureInfo.InvariantCulture), float.Parse(fields[3], CultureInfo.InvariantCulture));
        Quaternion rotation = Quaternion.Euler(float.Parse(fields[4], CultureInfo.InvariantCulture), float.Parse(fields[5], CultureInfo.InvariantCulture), float.Parse(fields[6], CultureInfo.InvariantCulture));
        GameObject go = Instantiate(Common.ResourceLoad("Prefabs/Effect/" + fields[0], FileType.prefab), transform) as GameObject;
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;

    }
}
