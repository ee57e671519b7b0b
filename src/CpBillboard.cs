/*
 * Copies the main camera's rotation onto the object every LateUpdate, so it keeps facing the way
 * the camera faces. Without a main camera the rotation is left as it was.
 */
using UnityEngine;

public class CpBillboard : MonoBehaviour
{
    //================================================
    // Constructor
    //================================================
    public CpBillboard() { }

    //================================================
    // Update & Rendering
    //================================================
    void LateUpdate()
    {
        if (Camera.main != null)
        {
            transform.rotation = Camera.main.transform.rotation;
        }
    }
}
