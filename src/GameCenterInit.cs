/*
 * Component whose Awake does nothing.
 */
using UnityEngine;

public class GameCenterInit:MonoBehaviour
{

    void Awake()
    {
      
    }

}
