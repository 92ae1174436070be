/*
 * Keeps stars non-empty: on Reset or OnEnable, a null or empty array becomes a single zero entry.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class GameTaskInput : MonoBehaviour {

    [FormerlySerializedAs("eep")]
    public int[] stars;

    public void UpdateStar() {
        if(stars == null || stars.Length == 0) {
            stars = new int[1];
        }
    }

    void Reset() {
        UpdateStar();
    }

    void OnEnable() {
        UpdateStar();
    }

}
