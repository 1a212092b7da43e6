/*
 * Moves any object up or down to one fixed groundHeight by replacing only its y, whatever lies
 * under it; Instance finds the first active helper on demand and caches it.
 */
using UnityEngine;

public class PseudoPhysicsHelper : MonoBehaviour
{
    private static PseudoPhysicsHelper instance;
    public float groundHeight;

    public static PseudoPhysicsHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PseudoPhysicsHelper>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Sets the object down on the ground beneath it.
    /// </summary>
    public void PutOnTheGround(GameObject obj)
    {
        Vector3 position = obj.transform.position;
        obj.transform.position = new Vector3(position.x, groundHeight, position.z);
    }
}
