/*
 * Item record holding index, names, gold, dia and limitLevel in ObscuredInt and ObscuredString
 * fields.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class ItemData
{
    public ObscuredInt index;
    public ObscuredString prefName;
    public ObscuredString name;
    public ObscuredInt gold;
    public ObscuredInt dia;
    public ObscuredInt limitLevel;
}
