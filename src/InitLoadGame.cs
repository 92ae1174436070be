/*
 * Empty behaviour: its Start and Update hooks run but do nothing.
 */
using UnityEngine;

public class InitLoadGame : MonoBehaviour {

    void Start () {
        
	}
	
	void Update () {
	
	}

}
