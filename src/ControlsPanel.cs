/*
 * Turns pointer drags on a panel into a per-frame look vector. PointerDown records the start
 * point, Drag adds up the pointer movement, and Update turns that sum into currentVector scaled by
 * screen height, then clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ControlsPanel : MonoBehaviour
{
    private static ControlsPanel instance;
    public Vector3 currentVector;
    public Transform moveTarget;
    public Transform moveTargetX;
    private Vector2 deltaVector2;
    private Vector2 lastPoint;
    public float multiplier = 5f;

    public bool active { get; private set; }
    public static ControlsPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ControlsPanel>();
            }
            return instance;
        }
    }

    public void PointerDown(BaseEventData eventData)
    {
        PointerEventData pointerEventData = eventData as PointerEventData;
        lastPoint = pointerEventData.position;
        active = true;
    }
    public void Drag(BaseEventData eventData)
    {
        PointerEventData pointerEventData = eventData as PointerEventData;
        // The sum is the previous point minus the new one, so dragging right gives a negative x.
        deltaVector2 += lastPoint - pointerEventData.position;
        lastPoint = pointerEventData.position;
        active = true;
    }
    /// <summary>
    /// Ends the drag. Movement not yet consumed by Update still shows up in currentVector on the
    /// next frame.
    /// </summary>
    public void PointerExit(BaseEventData eventData)
    {
        active = false;
        currentVector = Vector3.zero;
    }
    public void Update()
    {
        // With multiplier 5, a 100-pixel drag on a 1000-pixel-high screen gives 0.5. Clearing the
        // sum means a pointer held still gives zero on the next frame.
        currentVector = multiplier * deltaVector2 / Screen.height;
        deltaVector2 = Vector2.zero;
    }
}
