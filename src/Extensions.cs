using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Extensions
{
    public static Transform[] Childs(this Transform transform)
    {
        return Enumerable.Range(0, transform.childCount).Select(transform.GetChild).ToArray();
    }

    /// <summary>
    /// Default when the collection is empty.
    /// </summary>
    public static T RandomItem<T>(this IList<T> items)
    {
        return items.Count == 0 ? default : items[Random.Range(0, items.Count)];
    }

    public static Vector3 RandomizeXZ(this Vector3 vector, float range)
    {
        return vector + new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
    }

    /// <summary>
    /// Keeps y and sets the other two axes.
    /// </summary>
    public static Vector3 Y(this Vector3 vector, float x = 0, float z = 0)
    {
        return new Vector3(x, vector.y, z);
    }

    public static Vector3 YZ(this Vector3 vector)
    {
        return new Vector3(0, vector.y, vector.z);
    }

    public static Vector3 XZ(this Vector3 vector)
    {
        return new Vector3(vector.x, 0, vector.z);
    }

    /// <summary>
    /// Copies the target's position, rotation and, with scale, its local scale; with parent it first
    /// becomes the target's child.
    /// </summary>
    public static void Set(this Transform transform, Transform target, bool scale = true, bool parent = false)
    {
        if (parent)
        {
            transform.SetParent(target);
        }
        transform.position = target.position;
        transform.rotation = target.rotation;
        if (scale)
        {
            transform.localScale = target.localScale;
        }
    }
}
