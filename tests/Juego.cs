using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Ayudas de las pruebas: una carpeta de datos propia, las escenas del anfitrión y sus órdenes.
/// </summary>
public static class Juego
{
    [ModuleInitializer]
    internal static void Preparar() {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "ars-pruebas-" + Guid.NewGuid()));
        Escenas.Registrar();
    }

    public static void Orden(string p_Linea) {
        Assert.True(Consola.Ejecutar(p_Linea), p_Linea);
    }

    /// <summary>
    /// Lo que el juego escribe mientras se ejecutan las órdenes.
    /// </summary>
    public static string Salida(params string[] p_Lineas) {
        return Salida(() => Array.ForEach(p_Lineas, Orden));
    }

    public static string Salida(Action p_Jugada) {
        TextWriter consola = Console.Out;
        StringWriter salida = new StringWriter();
        Console.SetOut(salida);
        try {
            p_Jugada();
        }
        finally {
            Console.SetOut(consola);
        }
        return salida.ToString();
    }

    public static string Texto(string p_Objeto) {
        return GameObject.Find(p_Objeto).GetComponent<Text>().text;
    }

    /// <summary>
    /// Escribe la tabla guardada (o la borra con null) y hace que Scoreboard la lea de nuevo.
    /// </summary>
    public static Scoreboard TablaDeRecords(params string[] p_Lineas) {
        string ruta = Application.persistentDataPath + "/scoreboard.txt";
        if (p_Lineas == null) {
            File.Delete(ruta);
        }
        else {
            File.WriteAllLines(ruta, p_Lineas);
        }
        typeof(Scoreboard).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return Scoreboard.getInstance();
    }

    /// <summary>
    /// Juega un nivel de prueba, Map99, con esas líneas, elegido en la selección de nivel.
    /// </summary>
    public static void Jugar(params string[] p_Lineas) {
        File.WriteAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "ARS_GameLevels", "Map99.txt"), p_Lineas);
        Engine.Boot("SeleccionDeNivel");
        Orden("SeleccionDeNivel OnClickNivel 99");
    }

    public static Transform[] Hijos(string p_Objeto) {
        return Hijos(GameObject.Find(p_Objeto).transform);
    }

    public static Transform[] Hijos(Transform p_Padre) {
        return Enumerable.Range(0, p_Padre.childCount).Select(p_Padre.GetChild).ToArray();
    }

    public static void Cerca(Vector3 p_Esperado, Vector3 p_Real) {
        Assert.True(Vector3.Distance(p_Esperado, p_Real) < 1e-4f, p_Esperado + " != " + p_Real);
    }
}
