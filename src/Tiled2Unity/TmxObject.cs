/*
 * Base of the objects imported from a Tiled map (circles, polygons, polylines, rectangles and
 * tiles); it holds no data of its own.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TmxObject : MonoBehaviour
    {
    }
}
