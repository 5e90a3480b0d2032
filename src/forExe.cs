/*
 * Returns to the menu 47 seconds after start through the scene's SceneManager component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class forExe : MonoBehaviour
{
	SceneManager sc;
    // Start is called before the first frame update
    void Start()
    {
		sc = FindObjectOfType<SceneManager>();
		Invoke("llamasc", 47f);
    }

    public void llamasc()
    {
		sc.Menu();
    }

}
