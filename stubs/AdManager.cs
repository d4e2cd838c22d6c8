// Stand-in for the ad service object (tag AdManager): shows no ads; like the real one it keeps
// a single instance across scenes, and a second copy drops itself.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("AdManager").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
