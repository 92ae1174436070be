/*
 * Forces this object's renderer to use sortingOrder, first after three end-of-frame waits in Start
 * and then again on every frame in Update.
 */
using System.Collections;
using UnityEngine;

public class SetSortingLayer : MonoBehaviour
{
    public int sortingOrder = 0;

    // Use this for initialization
    IEnumerator Start ()
    {
        for (var index = 0; index < 3; index++)
        {
            yield return new WaitForEndOfFrame();
        }

        if (gameObject.renderer != null)
        {
            gameObject.renderer.sortingOrder = sortingOrder;
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Reapplied every frame, so any other change to the renderer's order is overwritten by the
	    // next Update.
	    if (gameObject.renderer != null)
	    {
            gameObject.renderer.sortingOrder = sortingOrder;
	    }
	}
}
