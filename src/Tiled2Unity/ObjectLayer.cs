/*
 * Imported object layer that keeps its Color next to the inherited Offset.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class ObjectLayer : Layer
    {
        public Color Color;
    }
}
