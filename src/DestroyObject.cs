/*
 * Destroys whatever GameObject is assigned to obj when DestroyObj is called, which need not be
 * this object.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public GameObject obj;

    public void DestroyObj()
    {
        Destroy(obj);
    }
}
