/*
 * Detaches the camera from its parent and leaves an empty placeholder in its old place, which the
 * camera then follows every frame. With hardRig set the camera copies the placeholder's full
 * rotation. Otherwise its pitch is averaged with the pitch it started with.
 */
using UnityEngine;

public class CameraRig : MonoBehaviour
{
    public bool hardRig = false;

    private Transform rigReplacer;
    private Vector3 originRotation;
    private void Awake()
    {
        // The placeholder copies this transform and takes its parent, so it keeps moving with the
        // parent the way the camera used to.
        rigReplacer = new GameObject("rigReplacer").transform;
        rigReplacer.Set(transform);
        rigReplacer.SetParent(transform.parent);
        originRotation = transform.eulerAngles;
        // After detaching, the parent's rotation reaches the camera only through the placeholder.
        transform.SetParent(null);
    }
    private void Update()
    {
        transform.position = rigReplacer.position;
        if (hardRig)
        {
            transform.rotation = rigReplacer.rotation;
        }
        else
        {
            // Averaging halfway gives a pitch of 20 for a placeholder at 40 and a start of 0.
            float verticalMove = Mathf.Lerp(rigReplacer.eulerAngles.x, originRotation.x, 0.5f);
            // Euler X wraps at 360; adding or taking 360 keeps the lerp from running the long way
            // across 0. E.g. 10 and 350 give 360/2 = 0, not 180.
            if (rigReplacer.eulerAngles.x < 180 && originRotation.x > 180)
            {
                verticalMove = Mathf.Lerp(rigReplacer.eulerAngles.x + 360, originRotation.x, 0.5f);
            }
            else if (rigReplacer.eulerAngles.x > 180 && originRotation.x < 180)
            {
                verticalMove = Mathf.Lerp(rigReplacer.eulerAngles.x - 360, originRotation.x, 0.5f);
            }
            Quaternion rotation = Quaternion.Euler(rigReplacer.eulerAngles.Y(verticalMove, 0));
            transform.rotation = rotation;

        }
    }
}
