/*
 * Xunit tests for the rules of Preferencias (defaults, save and load, clamping bad values) and of
 * the Scoreboard built by Juego.TablaDeRecords (parsing, ordering, placing new records and writing
 * them to scoreboard.txt). Preferencias is static, so its values and file carry over between
 * tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Las reglas de las preferencias y de la tabla de récords.
/// </summary>
public class ReglasTests
{
    [Fact]
    public void Preferencias_SinFicheroGuardado_TomaLasIncluidas() {
        // With no saved file, Load must replace the 9s and names set below with the built-in
        // defaults.
        File.Delete(Preferencias.path);
        Preferencias.VolumenFX = 9;
        Preferencias.VolumenMusica = 9;
        Preferencias.NombreJugador = "Otro";
        Preferencias.Dificultad = "Difícil";

        Preferencias.Load();

        Assert.Equal((5, 5, "Jugador", "Normal"), (Preferencias.VolumenFX, Preferencias.VolumenMusica, Preferencias.NombreJugador, Preferencias.Dificultad));
    }

    [Fact]
    public void Preferencias_GuardarYCargar_DevuelveLosValores() {
        Preferencias.VolumenFX = 3;
        Preferencias.VolumenMusica = 8;
        Preferencias.NombreJugador = "Ana";
        Preferencias.Dificultad = "Difícil";
        Preferencias.Save();
        // Overwriting after Save makes the assertion prove the values came back from the file.
        Preferencias.VolumenFX = 0;
        Preferencias.VolumenMusica = 0;
        Preferencias.NombreJugador = "Otro";
        Preferencias.Dificultad = "Fácil";

        Preferencias.Load();

        Assert.Equal((3, 8, "Ana", "Difícil"), (Preferencias.VolumenFX, Preferencias.VolumenMusica, Preferencias.NombreJugador, Preferencias.Dificultad));
    }

    [Fact]
    public void Preferencias_ValoresMalos_SeAcotanOSeIgnoran() {
        Preferencias.NombreJugador = "Ana";
        // 15 clamps down to 10 and -2 up to 0; the empty name is ignored so "Ana" stays, and the
        // unknown difficulty ends as "Fácil".
        File.WriteAllLines(Preferencias.path, new[] { "VolumenFX:15", "VolumenMusica:-2", "NombreJugador:", "Dificultad:Imposible" });

        Preferencias.Load();

        Assert.Equal((10, 0, "Ana", "Fácil"), (Preferencias.VolumenFX, Preferencias.VolumenMusica, Preferencias.NombreJugador, Preferencias.Dificultad));
    }

    [Fact]
    public void Scoreboard_Cargar_SaltaLineasMalasYOrdenaDeMayorAMenor() {
        // "sin puntos" and "b:x" have no integer score and are dropped, while "d:1:2" is kept and
        // sorts last.
        Scoreboard tabla = Juego.TablaDeRecords("a:100", "sin puntos", "b:x", "c:300", "d:1:2", "e:200");

        Assert.Equal(new[] { "c:300", "e:200", "a:100", "d:1:2" }, tabla.getPuntuaciones().Select(e => e.ToString()));
    }

    [Fact]
    public void Scoreboard_NuevoRecord_DaElPuestoEmpateDetrasYGuardaCincoComoMucho() {
        Preferencias.NombreJugador = "Ana";
        Scoreboard tabla = Juego.TablaDeRecords("a:500", "b:400", "c:300", "d:200", "e:100");

        // 50 is below all five scores, so it gets place 0, meaning no record; 450 beats b, so it
        // takes place 2.
        Assert.Equal(0, tabla.VerificarNuevoRecord(50));
        Assert.Equal(2, tabla.VerificarNuevoRecord(450));
        // 400 ties b and goes behind it, so its place is 4.
        Assert.Equal(4, tabla.VerificarNuevoRecord(400));

        // The list holds all eight entries, 50 included, but the file gets only the top five.
        Assert.Equal(7, tabla.getPuntuaciones().Count);
        Assert.Equal(new[] { "a:500", "Ana:450", "b:400", "Ana:400", "c:300" }, File.ReadAllLines(Application.persistentDataPath + "/scoreboard.txt"));
    }

    [Fact]
    public void Scoreboard_TablaVacia_ElPrimerRecordEsElPrimero_SinNombreEsJugador() {
        Preferencias.NombreJugador = null;
        Scoreboard tabla = Juego.TablaDeRecords();

        Assert.Equal(1, tabla.VerificarNuevoRecord(10));
        Assert.Equal("Jugador:10", tabla.getPuntuaciones().Single().ToString());
        Assert.Equal(new[] { "Jugador:10" }, File.ReadAllLines(Application.persistentDataPath + "/scoreboard.txt"));
    }
}
