/*
 * Marks a circle object imported from a Tiled map and holds no data.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class CircleObject : TmxObject
    {

    }
}

// This tmx object is only an identity marker for exported data from Tiled2Unity
