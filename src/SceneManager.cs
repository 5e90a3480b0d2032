/*
 * Menu and cutscene helper. Button methods load scenes by fixed names, Update sways a button
 * sideways and shows one of two control panels, and CambioMenu flips which panel is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    public GameObject Boton, Controles1, Controles2;
    bool movido;
    public float Velocidad;
	public bool intro;
    private void Start()
    {
        // Resets the time scale on entry so the scene runs at normal speed even if time was
        // stopped before the load.
        Time.timeScale = 1;
        if (Controles1 != null && Controles2 != null)
        {
            Controles1.SetActive(true);
            Controles2.SetActive(false);
            movido = false;
        }
    }
    private void Update()
    {
        if (Boton != null)
        {
            // The step taken each frame is Velocidad/2·sin(2t), so the button drifts back and
            // forth; with Velocidad 0.1 it moves at most 0.05 units per frame.
            Boton.transform.position = new Vector3(Boton.transform.position.x + Velocidad / 2 * Mathf.Sin(Time.time * 2), Boton.transform.position.y, Boton.transform.position.z);
        }
        if (Controles1 != null && Controles2 != null)
        {
            // With movido false Controles2 is shown, so the Controles1 set up in Start is replaced
            // on the first frame.
            if (movido == false)
            {
                Controles1.SetActive(false);
                Controles2.SetActive(true);
            }
            else
            {
                Controles1.SetActive(true);
                Controles2.SetActive(false);
            }
        }
    }
    public void Jugar()
    {
        // This class shares its name with Unity's scene class, so every load uses the full
        // UnityEngine.SceneManagement name.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
    }

    public void Salir()
    {
        Application.Quit();
    }

    public void Controles()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Controles");
    }

    public void Menu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    public void Creditos()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Creditos");
    }
    public void CambioMenu()
    {
        if (movido == false)
        {
            movido = true;
        }
        else
        {
            movido = false;
        }
    }

	public void cambio()
	{
		// intro picks the next scene: Level 1 after the intro, otherwise the menu.
		if (intro)
		UnityEngine.SceneManagement.SceneManager.LoadScene("Level 1");
		else
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
	}
}
