/*
 * Stores the raw horizontal and vertical flip flags read from the map next to the final tile width
 * and height; nothing in this class applies them.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileObject : TmxObject
    {
        [Header("Tmx Tile Object Properties (Raw Data)")]
        public bool TmxFlippingHorizontal = false;
        public bool TmxFlippingVertical = false;

        [Header("Tile Object Properties")]
        [Tooltip("Imported Tile Width (after scaling and transforms applied)")]
        public float TileWidth = 0;
        [Tooltip("Imported Tile Height (after scaling and transforms applied)")]
        public float TileHeight = 0;
    }

}
