/*
 * Keeps a set of decorative objects alive by respawning them. Start spawns one copy of each prefab
 * under this transform at its posList entry. Whenever a copy has been destroyed, Update waits a
 * random time between spaceList's x and y and then spawns a new one. posList and spaceList must be
 * at least as long as animObjList.
 */
using UnityEngine;

public class NCAnimLoop : MonoBehaviour {
    public GameObject[] animObjList;
    public Vector3[] posList;
    public Vector2[] spaceList;
    GameObject[] objList;

    float[] allTime;
    float[] time;

    public NCAnimLoop()
    {
    }

    void init()
    {
        if (animObjList.Length > 0)
        {
            objList = new GameObject[animObjList.Length];
            allTime = new float[animObjList.Length];
            time = new float[animObjList.Length];
            for (int i = 0; i < objList.Length; i++)
            {
                objList[i] = CTools.CreatObj(animObjList[i], posList[i].x, posList[i].y, posList[i].z, false, transform);
                allTime[i] = Random.Range(spaceList[i].x, spaceList[i].y);
            }
        }
    }

    void UpdateAnim()
    {
        if (objList == null)
        {
            return;
        }
        for (int i = 0; i < objList.Length; i++)
        {
            // Destroyed Unity objects compare equal to null, so the timer runs only while the slot
            // is empty.
            if (objList[i] == null)
            {
                time[i] += Time.deltaTime;
                if (time[i] >= allTime[i])
                {
                    time[i] = 0;
                    objList[i] = CTools.CreatObj(animObjList[i], posList[i].x, posList[i].y, posList[i].z, false, transform);
                    allTime[i] = Random.Range(spaceList[i].x, spaceList[i].y);
                }
            }
        }
    }
    // Use this for initialization
	void Start () {
        init();
	}
	
	// Update is called once per frame
	void Update () {
        UpdateAnim();
	}
}
