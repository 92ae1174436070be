/*
 * Loads asset bundles through Unity's WWW inside coroutines and instantiates each bundle's main
 * asset. A lazily created singleton serves the packaged-assets loader. A static method first asks
 * a server for a version number and then loads a bundle through Unity's version-keyed cache. The
 * most recent packaged bundle is kept so Unload can free it later.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyLoadAssetBundle
{
    /// <summary>
    /// Points into the assets folder packed inside an Android APK.
    /// </summary>
    public static readonly string PathURL = "jar:file://" + Application.dataPath + "!/assets/";
	// apk运行路径url   
	public static readonly string httpurl = "http://203.0.113.10:8080/MyTetris/Resources/";
	public static readonly string GetVersionUrl = "http://203.0.113.10:8080/MyTetris/version.jsp";

    private static MyLoadAssetBundle mMyLoadAssetBundle = null;
    public static MyLoadAssetBundle Instance
    {
        get
        {
            if (mMyLoadAssetBundle == null)
            {
				mMyLoadAssetBundle = new MyLoadAssetBundle();        
            }
            return mMyLoadAssetBundle;
        }
    }
	public IEnumerator LoadMainGameObject(String path){
		WWW www = new WWW(PathURL+path);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			yield break;
		}
		// The coroutine yields the new instance, so a caller driving the enumerator can read it
		// from Current.
		yield return UnityEngine.Object.Instantiate(www.assetBundle.mainAsset);
		www.assetBundle.Unload(false);
        lastAssetBundle = www.assetBundle;
	}

    public void Unload()
    {
        if (lastAssetBundle != null)
        {
            lastAssetBundle.Unload(true);
            lastAssetBundle = null;
            System.GC.Collect();
        }
    }

    static AssetBundle lastAssetBundle = null;

    public static IEnumerator LoadMainCacheGameObject(String resFullname, int ver, GameObject root)
    {

        WWW www = new WWW(MyLoadAssetBundle.GetVersionUrl);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }

        // The server's version replaces the ver argument, so LoadFromCacheOrDownload reuses the
        // cached copy until that number changes.
        ver =  int.Parse(www.text);

        WWW resWWW = WWW.LoadFromCacheOrDownload(resFullname, ver);

        yield return resWWW;

        if (resWWW.error != null)
        {
            Debug.Log(resWWW.error);
            yield break;
        }

        var obj = UnityEngine.Object.Instantiate(resWWW.assetBundle.mainAsset) as GameObject;

        yield return obj;

        obj.transform.localPosition = CTools.getVector3(0, 0, 1100);

        GameMainMenuControler ctr = obj.GetComponent<GameMainMenuControler>();

        resWWW.assetBundle.Unload(false);
    }
}
