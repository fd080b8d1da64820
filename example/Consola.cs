/*
 * Runs the game as a text console: it registers the scene builders, boots the first scene and
 * prints the screen, then reads one command per line until input ends or the game asks to quit.
 * Each understood command first changes the scene and then runs frames: one frame by default, or
 * as many as a wait lasts. A command can type into an input field, aim the camera, or call a
 * public method of a component the way a tap would. The screen is printed again only after a
 * command that was understood. Pantalla lists the visible texts, fields and images, and, while an
 * ARScene object exists, the whole tree under it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// El anfitrión: carga la primera escena, lee las órdenes del jugador, una por línea, hace un
/// fotograma tras cada una y muestra la pantalla.
/// </summary>
public static class Consola
{
    public static void Main() {
        Escenas.Registrar();
        Engine.Boot("PantallaInicial");
        Console.WriteLine(Pantalla());

        string linea;
        // ReadLine gives null at the end of input, which ends the loop. QuitRequested is tested
        // first, so a quit raised during a command's frames stops reading before the next line.
        while (!Engine.QuitRequested && (linea = Console.ReadLine()) != null) {
            if (Ejecutar(linea) && !Engine.QuitRequested) {
                Console.WriteLine(Pantalla());
            }
        }
    }

    /// <summary>
    /// Ejecuta una orden y sus fotogramas; falso si la orden no se entiende.
    /// </summary>
    public static bool Ejecutar(string p_Linea) {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps
        // between repeated spaces. A blank line therefore has no parts and is rejected.
        string[] partes = p_Linea.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        int fotogramas = 1;
        float[] numeros;

        if (partes.Length == 0) {
            return false;
        }

        switch (partes[0]) {
            case "esperar":
                if (!Numeros(partes, 1, out numeros)) {
                    return false;
                }
                // Seconds become a count of fixed steps. With FixedStep 1/30, "esperar 1" gives 30
                // frames. "esperar 0.01" rounds 0.3 to 0 and runs no frame, and a negative wait
                // also runs none.
                fotogramas = (int)Math.Round(numeros[0] / Engine.FixedStep);
                break;

            case "escribir":
                // With no name, Buscar looks for "" and prints that no such object exists.
                GameObject objeto = Buscar(partes.Length > 1 ? partes[1] : "");
                InputField campo = objeto?.GetComponent<InputField>();
                if (campo == null) {
                    if (objeto != null) {
                        Console.WriteLine("«" + objeto.name + "» no es un campo de texto.");
                    }
                    return false;
                }
                // The words after the name are rejoined with single spaces, so runs of spaces in
                // the input collapse to one.
                campo.text = string.Join(" ", partes.Skip(2));
                break;

            case "apuntar":
                // La cámara del dispositivo se gira hacia el punto.
                Camera camara = Engine.SceneObjects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
                if (camara == null) {
                    Console.WriteLine("No hay ninguna cámara en la escena.");
                    return false;
                }
                if (!Numeros(partes, 3, out numeros)) {
                    return false;
                }
                camara.transform.rotation = Quaternion.LookRotation(new Vector3(numeros[0], numeros[1], numeros[2]) - camara.transform.position);
                break;

            default:
                // Any other first word is taken as an object name, and the second word as a method
                // name.
                if (!Pulsar(partes)) {
                    return false;
                }
                break;
        }

        // Stops early if a frame requests quitting.
        for (int i = 0; i < fotogramas && !Engine.QuitRequested; i++) {
            Engine.RunFrame();
        }
        return true;
    }

    /// <summary>
    /// Un toque en el botón del objeto unido a ese método público de uno de sus componentes.
    /// </summary>
    private static bool Pulsar(string[] p_Partes) {
        GameObject objeto = Buscar(p_Partes[0]);
        if (objeto == null) {
            return false;
        }

        string nombreMetodo = p_Partes.Length > 1 ? p_Partes[1] : "";
        // Components are tried in order, and the first one with a matching public instance method
        // wins. IsSubclassOf is strict, so methods declared by MonoBehaviour itself or its bases
        // never match.
        foreach (MonoBehaviour componente in objeto.GetComponents<MonoBehaviour>()) {
            MethodInfo metodo = componente.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == nombreMetodo && m.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)));
            if (metodo == null) {
                continue;
            }

            int numero = 0;
            ParameterInfo[] parametros = metodo.GetParameters();
            // If the method has any int parameter, the third word must parse as an int. That one
            // number is then passed to every int parameter.
            if (parametros.Any(p => p.ParameterType == typeof(int)) && (p_Partes.Length < 3 || !int.TryParse(p_Partes[2], out numero))) {
                Console.WriteLine("Uso: " + p_Partes[0] + " " + nombreMetodo + " <número>");
                return false;
            }
            // Every parameter that is not an int gets a new PointerEventData.
            object[] argumentos = parametros.Select(p => p.ParameterType == typeof(int) ? (object)numero : new PointerEventData()).ToArray();
            try {
                metodo.Invoke(componente, argumentos);
            }
            catch (TargetInvocationException ex) {
                // An exception thrown by the method is printed, but the command still counts as
                // understood, so its frame runs.
                Console.WriteLine(nombreMetodo + ": " + ex.InnerException.Message);
            }
            return true;
        }

        Console.WriteLine("«" + p_Partes[0] + "» no tiene el método «" + nombreMetodo + "».");
        return false;
    }

    private static GameObject Buscar(string p_Nombre) {
        GameObject objeto = GameObject.Find(p_Nombre);
        if (objeto == null) {
            Console.WriteLine("No hay ningún objeto «" + p_Nombre + "» en la escena.");
        }
        return objeto;
    }

    private static bool Numeros(string[] p_Partes, int p_Cuantos, out float[] p_Numeros) {
        // Every word after the command is parsed with the invariant culture, so decimals take a
        // dot. A word that is not a number becomes NaN and fails the check. The count must match
        // exactly: "apuntar 1 2" yields two numbers, not three, and prints the usage.
        p_Numeros = p_Partes.Skip(1).Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        if (p_Numeros.Length != p_Cuantos || p_Numeros.Any(float.IsNaN)) {
            Console.WriteLine("Uso: " + p_Partes[0] + " " + string.Join(" ", Enumerable.Repeat("<número>", p_Cuantos)));
            return false;
        }
        return true;
    }

    /// <summary>
    /// La escena, cada texto visible como "objeto: texto" y, en GamePlay, lo que hay en el marcador.
    /// </summary>
    public static string Pantalla() {
        StringBuilder pantalla = new StringBuilder("== " + Engine.CurrentScene + " ==\n");

        foreach (GameObject objeto in Engine.SceneObjects.Where(o => Visible(o.transform))) {
            // The parent's name is prefixed so that same-named children stay apart, for example
            // "score1/nombre".
            string nombre = (objeto.transform.parent != null ? objeto.transform.parent.name + "/" : "") + objeto.name;
            Text texto = objeto.GetComponent<Text>();
            InputField campo = objeto.GetComponent<InputField>();
            Image imagen = objeto.GetComponent<Image>();

            if (texto != null && texto.text.Length > 0) {
                // Alpha is shown only below 1, for example " (alfa 0.50)".
                string alfa = texto.color.a < 1 ? string.Format(CultureInfo.InvariantCulture, " (alfa {0:0.00})", texto.color.a) : "";
                pantalla.Append(nombre + ": " + texto.text + alfa + "\n");
            }
            if (campo != null) {
                pantalla.Append(nombre + ": [" + campo.text + "]\n");
            }
            if (imagen != null && imagen.sprite != null) {
                pantalla.Append(nombre + ": <" + imagen.sprite.name + ">\n");
            }
        }

        // Escenas creates ARScene only in the GamePlay scene.
        GameObject escenaAR = GameObject.Find("ARScene");
        if (escenaAR != null) {
            Marcador(escenaAR.transform, "  ", pantalla);
        }
        return pantalla.ToString();
    }

    /// <summary>
    /// Walks depth-first in child order, adding two spaces of indent per level. Unlike the list
    /// above, it skips no object for zero scale.
    /// </summary>
    private static void Marcador(Transform p_Padre, string p_Sangria, StringBuilder p_Pantalla) {
        for (int i = 0; i < p_Padre.childCount; i++) {
            Transform hijo = p_Padre.GetChild(i);
            EntidadMapa entidad = hijo.GetComponent<EntidadMapa>();
            MeshRenderer malla = hijo.GetComponent<MeshRenderer>();

            p_Pantalla.Append(p_Sangria + hijo.name + " [" + hijo.tag + "] " + hijo.position);
            if (entidad != null) {
                p_Pantalla.Append(" vida " + entidad.vida);
            }
            if (malla != null) {
                p_Pantalla.Append(" material " + malla.material.name);
            }
            p_Pantalla.Append("\n");
            Marcador(hijo, p_Sangria + "  ", p_Pantalla);
        }
    }

    /// <summary>
    /// Oculto cuando él o un padre tiene escala cero.
    /// </summary>
    private static bool Visible(Transform p_Transform) {
        for (Transform t = p_Transform; t != null; t = t.parent) {
            // An object is hidden only when both x and y scale are zero; z is not looked at.
            if (t.localScale.x == 0 && t.localScale.y == 0) {
                return false;
            }
        }
        return true;
    }
}
