/*
 * Unity component holding a public game object array, serialized so the inspector can fill it.
 */
using System.Net.Sockets;
using UnityEngine;
using LitJson;

public class GameTeachSetting : MonoBehaviour
{
	public GameObject[] gameObjList;

}
