/*
 * Marks a polyline object imported from a Tiled map and holds no data.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class PolylineObject : TmxObject
    {

    }
}
