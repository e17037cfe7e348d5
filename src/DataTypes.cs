/*
 * Empty MonoBehaviour whose only member is an empty public constructor.
 */
using UnityEngine;

public class DataTypes : MonoBehaviour
{

    public DataTypes()
    {

    }

}
