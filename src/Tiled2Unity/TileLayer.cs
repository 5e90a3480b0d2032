/*
 * Marks an imported tile layer and adds nothing to Layer.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileLayer : Layer
    {
    }
}
