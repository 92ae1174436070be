/*
 * A singleton, created on first access, that loads GUI prefabs from the Resources GUI folder and
 * keeps them in a list used as a name cache. GetObj returns the first cached prefab whose name
 * matches, and otherwise calls Load, which renames the asset to the requested name so later
 * lookups find it.
 */
using System.Collections.Generic;
using UnityEngine;
///加载资源的管理类
public class ResourcesManager
{
    public static readonly string patch_JarPath = "jar:file://" + Application.dataPath + "!/assets/";
    private List<GameObject> objList = new List<GameObject>();
    private static ResourcesManager _instance = null;
    public static ResourcesManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResourcesManager();
            }
            return _instance;
        }
    }

    public GameObject GetObj(string name)
    {
        foreach (GameObject obj in objList)
        {
            if (obj.name == name)
            {
                return obj;
            }
        }
        return Load(name);
    }
    /// <summary>
    /// Load never checks the list, so calling this twice adds duplicate entries.
    /// </summary>
    public void LoadAll()
    {
        for (int i = 0; i < GameGUIControler.GUINames.Length; i++)
        {
            Load(GameGUIControler.GUINames[i]);
        }
    }
    public GameObject Load(string name)
    {
        GameObject obj = Resources.Load("GUI/" + name) as GameObject;
        obj.name = name;
        objList.Add(obj);
        return obj;
    }
}
