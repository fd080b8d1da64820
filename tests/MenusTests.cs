/*
 * Checks the menu scenes by booting each one with Engine.Boot and sending console commands through
 * Juego.Orden, then reading the current scene, UI texts, the preferences file and the score table.
 * The options test also starts the player program, Anfitrion.dll, as a separate dotnet process
 * that shares the data folder set by Juego, feeds it commands on standard input and reads what it
 * prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Los menús, por las escenas del anfitrión y sus órdenes.
/// </summary>
public class MenusTests
{
    [Fact]
    public void PantallaInicial_ElMensajeSeApagaYSeEnciende_YUnToqueAbreElMenu() {
        Engine.Boot("PantallaInicial");
        Text mensaje = GameObject.Find("mensaje").GetComponent<Text>();
        bool apagado = false;
        bool encendido = false;
        // Over 60 steps of 0.03 s (1.8 s in all), the message's alpha must reach 0 and later
        // return to 1.
        for (int i = 0; i < 60; i++) {
            Juego.Orden("esperar 0.03");
            apagado = apagado || mensaje.color.a == 0;
            encendido = encendido || (apagado && mensaje.color.a == 1);
        }

        Assert.True(apagado && encendido);
        Juego.Orden("PantallaInicial OnEntrar");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
    }

    [Fact]
    public void MenuPrincipal_AbreSusEscenasSuenaLaMusicaYLaVentanaDeSalida() {
        // Each main-menu button must load its own scene, and exit leads to the confirmation scene
        // rather than quitting.
        foreach ((string boton, string escena) in new[] { ("OnJugar", "SeleccionDeNivel"), ("OnOpciones", "MenuOpciones"), ("OnPuntuaciones", "Scoreboard"), ("OnSalir", "SalirDelJuego") }) {
            Engine.Boot("MenuPrincipal");
            Juego.Orden("MenuPrincipal " + boton);
            Assert.Equal(escena, Engine.CurrentScene);
        }

        Preferencias.VolumenMusica = 7;
        Engine.Boot("MenuPrincipal");
        // The background music plays at a tenth of the setting, so 7 gives 0.7.
        Assert.Equal(0.7f, GameObject.Find("MusicaDeFondo").GetComponent<AudioSource>().volume, 4);
        Transform ventana = GameObject.Find("VentanaMensajeSiNo").transform;
        // The exit window is hidden with an x scale of 0 and shown with 1; cancelling hides it
        // without quitting, and confirming sets Engine.QuitRequested.
        Assert.Equal(0, ventana.localScale.x);
        Juego.Orden("VentanaMensajeSiNo Mostrar");
        Assert.Equal(1, ventana.localScale.x);
        Juego.Orden("VentanaMensajeSiNo OnCancelaSalir");
        Assert.Equal(0, ventana.localScale.x);
        Assert.False(Engine.QuitRequested);
        Juego.Orden("VentanaMensajeSiNo OnConfirmaSalir");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SalirDelJuego_SiCierraYNoVuelveAlMenu() {
        Engine.Boot("SalirDelJuego");
        Juego.Orden("SalirDelJuego OnNo");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);

        Engine.Boot("SalirDelJuego");
        Juego.Orden("SalirDelJuego OnSi");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuOpciones_CambiaGuardaYVuelveAMostrarlo_TambienTrasReiniciar() {
        // Deleting the file and reloading gives the defaults: 05 for both volumes and Normal
        // difficulty.
        File.Delete(Preferencias.path);
        Preferencias.Load();
        Engine.Boot("MenuOpciones");
        Assert.Equal(new[] { "05", "05", "Normal" }, Selectores());

        // Six steps down from 05 must stop at 00, and three steps up from Normal must stop at
        // Difícil, since wrapping through three options would end back at Normal.
        for (int i = 0; i < 6; i++) {
            Juego.Orden("SelectorVolumenFX OnAnterior");
        }
        Juego.Orden("SelectorVolumenMusica OnSiguiente");
        for (int i = 0; i < 3; i++) {
            Juego.Orden("SelectorDificultad OnSiguiente");
        }
        Juego.Orden("escribir nombreJugador Ana María");
        Juego.Orden("MenuOpciones OnVolver");

        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
        // Leaving options saves these four lines in this order, with the typed name kept, spaces
        // and accents included.
        Assert.Equal(new[] { "VolumenFX:00", "VolumenMusica:06", "NombreJugador:Ana María", "Dificultad:Difícil" }, File.ReadAllLines(Preferencias.path));
        Juego.Orden("MenuPrincipal OnOpciones");
        Assert.Equal(new[] { "00", "06", "Difícil" }, Selectores());
        Assert.Equal("Ana María", GameObject.Find("nombreJugador").GetComponent<InputField>().text);

        // A fresh player process must show the saved options; an unknown object or method only
        // prints a message.
        string pantalla = Anfitrion("PantallaInicial OnEntrar", "Nadie OnNada", "MenuPrincipal OnNada", "MenuPrincipal OnOpciones");
        Assert.Contains("No hay ningún objeto «Nadie» en la escena.", pantalla);
        Assert.Contains("«MenuPrincipal» no tiene el método «OnNada».", pantalla);
        // Carriage returns are stripped so the check holds with either line ending.
        Assert.Contains("SelectorVolumenMusica/Texto: 06\nSelectorVolumenFX/Texto: 00\nSelectorDificultad/Texto: Difícil\nnombreJugador: [Ana María]", pantalla.Replace("\r", ""));
    }

    [Fact]
    public void Scoreboard_MuestraLosCincoMejoresDeLaTablaGuardadaOIncluida() {
        // The six saved entries are shown best first and cut to five, which drops Mar with 10;
        // 1234567 prints as 1.234.567.
        Juego.TablaDeRecords("Ana:100", "Luis:1234567", "Eva:300", "Sol:50", "Leo:2000", "Mar:10");
        Engine.Boot("Scoreboard");
        Assert.Equal(new[] { "Luis", "Leo", "Eva", "Ana", "Sol" }, Enumerable.Range(1, 5).Select(i => Fila(i)[1]));
        Assert.Equal(new[] { "1º", "Luis", "1.234.567" }, Fila(1));

        // Without a saved file, the included table is shown, headed by Ana with 5.000.
        Juego.TablaDeRecords(null);
        Engine.Boot("Scoreboard");
        Assert.Equal(new[] { "1º", "Ana", "5.000" }, Fila(1));
        Juego.Orden("ScoreboardController OnVolver");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
    }

    [Fact]
    public void SeleccionDeNivel_ElNivelNJuegaMapNYVolverVaAlMenu() {
        Engine.Boot("SeleccionDeNivel");
        // pathNivel must be empty right after level selection boots, and choosing level 2 sets it
        // to Map2.
        Assert.Equal("", Partida.pathNivel);
        Juego.Orden("SeleccionDeNivel OnClickNivel 2");
        Assert.Equal("Map2", Partida.pathNivel);
        Assert.Equal("GamePlay", Engine.CurrentScene);

        Engine.Boot("SeleccionDeNivel");
        Juego.Orden("SeleccionDeNivel OnVolver");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
    }

    [Fact]
    public void FinDePartida_GanarDaPuntosYPuestoDeRecord_PerderLoDice() {
        // With the included table, 2500 ranks third, shows with a comma separator and is saved as
        // the third line, ending in :2500.
        Juego.TablaDeRecords(null);
        Partida.pathNivel = "Map1";
        Partida.perdedor = false;
        Partida.puntuacion = 2500;
        Engine.Boot("FinDePartida");
        Assert.Equal("Has conseguido 2,500 puntos", Juego.Texto("txtPuntuacion"));
        Assert.Equal("Nuevo récord (3º)", Juego.Texto("txtRecord"));
        Assert.EndsWith(":2500", File.ReadAllLines(Application.persistentDataPath + "/scoreboard.txt")[2]);
        Juego.Orden("FinDePartida OnSi");
        Assert.Equal("GamePlay", Engine.CurrentScene);

        Partida.puntuacion = 0;
        Engine.Boot("FinDePartida");
        Assert.Equal("Has conseguido 0 puntos", Juego.Texto("txtPuntuacion"));

        // A loss replaces both texts, and answering no returns to the main menu.
        Partida.perdedor = true;
        Engine.Boot("FinDePartida");
        Assert.Equal("HAS PERDIDO", Juego.Texto("txtPuntuacion"));
        Assert.Equal("Las cápsulas han sido destruidas", Juego.Texto("txtRecord"));
        Juego.Orden("FinDePartida OnNo");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
    }

    private static string[] Selectores() {
        return new[] { "SelectorVolumenFX", "SelectorVolumenMusica", "SelectorDificultad" }
            .Select(s => GameObject.Find(s).transform.Find("Texto").GetComponent<Text>().text).ToArray();
    }

    private static string[] Fila(int p_Puesto) {
        return GameObject.Find("score" + p_Puesto).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    /// <summary>
    /// El programa del jugador, en otro proceso con la misma carpeta de datos.
    /// </summary>
    private static string Anfitrion(params string[] p_Ordenes) {
        // Output is decoded as UTF-8 so accented messages compare correctly.
        ProcessStartInfo inicio = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Anfitrion.dll")) {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        using (Process proceso = Process.Start(inicio)) {
            proceso.StandardInput.Write(string.Join("\n", p_Ordenes) + "\n");
            // Closing standard input marks the end of the commands; reading the output to the end
            // before WaitForExit keeps a full pipe from stalling both sides.
            proceso.StandardInput.Close();
            string salida = proceso.StandardOutput.ReadToEnd();
            proceso.WaitForExit();
            return salida;
        }
    }
}
