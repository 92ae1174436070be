/*
 * Caches prefabs loaded with Resources.Load under a path prefix, keyed by each object's name.
 * GetObj returns a pooled prefab when one with that name exists. Otherwise it loads the prefab and
 * renames it so later lookups match.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MyResourcesManager  {
	
	private List<GameObject> pool = new List<GameObject>();
	private string preURL = string.Empty;

    public static readonly string HttpURL = "jar:file://" + Application.dataPath + "!/assets/";
	
	public MyResourcesManager(string _preURL){
		preURL = _preURL;
	}

	public GameObject GetObj(string name){
		foreach(GameObject obj in pool){
			if(obj.name == name)
				return obj;
		}
		return Load(name);
	}
	
	public GameObject GetObj(string dirName,string name){
		foreach(GameObject obj in pool){
			if(obj.name == name)
				return obj;
		}
		return Load(dirName,name);
	}
	
	
	public GameObject Load(string _path){
		GameObject obj = UnityEngine.Resources.Load(preURL + _path) as GameObject;
		obj.name = _path;
		pool.Add(obj);
		return obj;
	}

	public GameObject Load(string arg1,string arg2){
		GameObject obj = UnityEngine.Resources.Load(preURL + arg1 + arg2) as GameObject;
		// Named after arg2 alone, so lookups by the short name find it whatever its directory.
		obj.name = arg2;
		pool.Add(obj);
		return obj;
	}

	public void Upload(GameObject obj){
		pool.Remove(obj);
		
		// Frees only assets that nothing else still references.
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	public void UploadAll(){
		pool.Clear();
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
