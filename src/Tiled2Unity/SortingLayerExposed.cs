/*
 * An empty component with no fields or methods, whose presence alone carries meaning.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class SortingLayerExposed : MonoBehaviour
    {
        // This class is simply used to mark a GameObject. After import, the Game Object will
        // be added to a sorting layer based on the Tiled name of the object.
    }
}
