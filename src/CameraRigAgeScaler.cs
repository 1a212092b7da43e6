/*
 * Singleton that scales objectToScale by the scale of the current age, first in Start and again
 * whenever SetScale is called.
 */
using UnityEngine;

public class CameraRigAgeScaler : MonoBehaviour
{
    private static CameraRigAgeScaler instance;
    public AgeAbility ageAbility;
    public Transform objectToScale;
    public static CameraRigAgeScaler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraRigAgeScaler>();
            }
            return instance;
        }
    }
    private void Start()
    {
        SetScale();
    }

    /// <summary>
    /// Resets its own scale and applies the age factor to the target only, so an age scale of 2
    /// gives the target (2,2,2).
    /// </summary>
    public void SetScale()
    {
        transform.localScale = Vector3.one;
        objectToScale.localScale = Vector3.one * ageAbility.currentAge.scale;
    }
}
