/*
 * Sets a head sprite by number, and parents this object under a given transform at a fixed local
 * offset.
 */
using UnityEngine;

public class MyHeadControler : MonoBehaviour
{
    public UISprite headSprite;
    void Start()
	{
	
	}

    public void Init(int headNo)
    {
        headSprite.spriteName = "GameSet_Head" + headNo;
    }

    public void SetPosition(Transform tf)
    {
        transform.parent = tf;
        transform.localPosition = CTools.getVector3(44, 116, 0);
    }

    void Update()
	{
	}
}
