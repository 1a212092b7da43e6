using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop row with a preview: its mannequin stands at mannequinTarget, seen by camera into skinImage.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public Mannequin mannequin;
    public Transform mannequinTarget;
    public Camera camera;
    public RawImage skinImage;
}
