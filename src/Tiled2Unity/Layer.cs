/*
 * Base for imported Tiled layers; Offset holds the layer's 2D offset.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public abstract class Layer : MonoBehaviour
    {
        public Vector2 Offset = new Vector2();
    }
}
