/*
 * Logs an error on every frame while an import marker is left in a scene, naming its source XML
 * path and the object. A leftover from a failed or unfinished import is therefore noticed at once.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class ImportBehaviour : MonoBehaviour
    {
        // The importer adds this component along, so test it to see if the object was actually imported
        // Read more about Tiled2Unity in the User Manual. Chapter 17.2 Version Checks with Import Behaviour
        public string Tiled2UnityXmlPath = string.Empty;
        public string ExporterTiled2UnityVersion = "tiled2unity.version.not.set";

        void Update()
        {
            Debug.LogError(string.Format(
                "ImportBehaviour based on '{0}' left in scene after importing. Check if import was successful and remove this object from scene {1}",
                this.Tiled2UnityXmlPath, this.gameObject.name));
        }
    }
}
