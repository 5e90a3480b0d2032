/*
 * Applies a layer's starting opacity once in Awake by writing white with that alpha into the
 * material's _Color, and leaves fully opaque layers untouched.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TiledInitialShaderProperties : MonoBehaviour
    {
        [Range(0, 1)]
        public float InitialOpacity = 1.0f;

        private void Awake()
        {
            MeshRenderer meshRenderer = this.gameObject.GetComponent<MeshRenderer>();

            if (this.InitialOpacity != 1.0f && meshRenderer.material.HasProperty("_Color"))
            {
                // Example: 0.5 gives (1,1,1,0.5), replacing any earlier tint with white; reading
                // .material gives this renderer its own material copy.
                meshRenderer.material.SetColor("_Color", new Color(1, 1, 1, InitialOpacity));
            }
        }
    }
}
