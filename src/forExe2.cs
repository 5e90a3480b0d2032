/*
 * After 70 seconds calls cambio, which loads Level 1 or the menu depending on intro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class forExe2 : MonoBehaviour
{
	SceneManager sc;
	// Start is called before the first frame update
	void Start()
	{
		sc = FindObjectOfType<SceneManager>();
		Invoke("llamasc", 70f);
	}

	public void llamasc()
	{
		sc.cambio();
	}

}
