/*
 * The start: plays Level 1 on the engine stand-in from standard input. Each line is one frame of
 * 1/60 s with the keys named on it held (KeyCode names separated by spaces; an empty line holds
 * none). After each frame it prints the frame number, the hero's x and y, vidas, Mana, colecCuenta
 * and the dialog's text while one shows. It stops at the end of input, when a scene is asked for
 * (printing its name), or when the game quits.
 */
using System.Globalization;
using UnityEngine;

Nivel1 nivel = new Nivel1();
int frame = 0;
string linea;
while ((linea = Console.ReadLine()) != null)
{
    KeyCode[] teclas = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray();
    bool sigue = Host.Frame(1f / 60, teclas);
    PlayerController h = nivel.heroe;
    Vector3 p = h.transform.position;
    string texto = nivel.gm.dialogos.enabled ? nivel.gm.dialogos.text : h.AsimilaFuego.enabled ? h.AsimilaFuego.text : "";
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x {1:0.00} y {2:0.00} vidas {3} mana {4} colec {5} {6}",
        ++frame, p.x, p.y, h.vidas, h.Mana, nivel.gm.colecCuenta, texto).TrimEnd());
    // The project's own SceneManager hides the engine's one by name.
    string escena = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    if (escena != "")
    {
        Console.WriteLine("scene " + escena);
        break;
    }
    if (!sigue) break;
}
