/*
 * Shows its mesh only during one time slot of a looping cycle. timer wraps by TotalAnimationTime,
 * and the renderer is on while StartTime ≤ timer < StartTime + Duration.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileAnimator : MonoBehaviour
    {
        public float StartTime = -1.0f;
        public float Duration = -1.0f;
        public float TotalAnimationTime = -1.0f;

        private float timer;
        private MeshRenderer meshRenderer;

        void Awake()
        {
            this.meshRenderer = this.GetComponent<MeshRenderer>();
        }

        void Start()
        {
            this.timer = 0.0f;
        }

        void Update()
        {
            this.timer += Time.deltaTime;

            // Example: with a total of 1.0, a start of 0.25 and a duration of 0.25, a timer of 1.3
            // wraps to 0.3, so the mesh is visible.
            while (this.timer > this.TotalAnimationTime)
            {
                this.timer -= this.TotalAnimationTime;
            }

            this.meshRenderer.enabled = (this.timer >= this.StartTime && this.timer < this.StartTime + this.Duration);
        }
    }
}
