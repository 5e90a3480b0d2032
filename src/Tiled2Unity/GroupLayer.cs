/*
 * Marks an imported group layer and adds nothing to Layer.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class GroupLayer : Layer
    {
    }
}
