// The example: plays level 1 of the game on the engine stand-in and prints what the game computed.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        Host.Silent = true;
        // A prefs file named after the process id keeps parallel runs from sharing saved values.
        // It is deleted at the end.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "ejemplo-" + Environment.ProcessId + ".prefs");
        PlayerPrefs.SetString("IDIOMA", "ES");
        EscenaNivel escena = null;
        // Only the name "1" builds objects, and later scene loads leave escena pointing at level
        // 1's objects.
        Host.SceneLoader = nombre => { if (nombre == "1") escena = new EscenaNivel(1); };
        SceneManager.LoadScene("1");

        // CargarGuardados reads Assets/Scenes/GENERADOS/Guardados/Generados-1.txt when C is pressed.
        escena.Cargador.NivelCargar = 1;
        Host.KeyDown(KeyCode.C);
        Host.Run(1);
        var player = GameObject.Find("Player");
        Console.WriteLine("Level " + SceneManager.GetActiveScene().name + " loaded: player at " + player.transform.position);

        // Drag the left wall upwards past GradosMinimoMov and release it.
        var pared = Host.WorldToScreen(escena.Camara, escena.Izquierda.transform.position);
        Host.MouseDown(pared.x, pared.y);
        Host.Frame();
        // Ten 30-pixel steps take the pointer 300 pixels up. The first step already lies 30 pixels
        // from where the pointer went down, which reaches NuevoSwipeManager's LongitudMinima of
        // 30.
        for (int i = 1; i <= 10; i++)
        {
            Host.MouseMove(pared.x, pared.y + 30 * i);
            Host.Frame();
        }
        Console.WriteLine("Wall dragged: tilt " + escena.Giro.rotX + " degrees");
        Host.MouseUp();
        Host.Frame();

        // Waits until EstadoJuego reports the level passed; the second argument bounds the wait.
        Host.RunUntil(() => escena.Estado.nivelPasado, 10);
        Console.WriteLine("Block at " + player.transform.position + ", level passed: " + escena.Estado.nivelPasado);
        Console.WriteLine("Moves: " + escena.Estado.Movimientos + ", stars: " + PlayerPrefs.GetInt("estrella1") + ", gems: " + PlayerPrefs.GetInt("diamantes"));
        Host.RunUntil(() => SceneManager.GetActiveScene().name != "1", 10);
        Console.WriteLine("Next scene: " + SceneManager.GetActiveScene().name + " (Carga = " + PlayerPrefs.GetString("Carga") + ")");
        foreach (var e in Host.Errors) Console.WriteLine("Script error: " + e);
        File.Delete(PlayerPrefs.FilePath);
    }
}
