/*
 * A component with no members, so only its presence on a GameObject can matter.
 */
using UnityEngine;

public class OptimizeCollider : MonoBehaviour {
}
