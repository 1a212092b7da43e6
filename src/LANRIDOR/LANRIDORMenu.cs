/*
 * Empty component in the LANRIDOR namespace with no members of its own.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class LANRIDORMenu : MonoBehaviour {}
}
