/*
 * Plays the GamePlay scene as a player would: Juego.Jugar writes the test level Map99, boots level
 * selection and picks level 99, then console commands sent through Juego.Orden advance time, aim
 * and press buttons, and the tests read the scene tree, UI texts, Partida's score and the captured
 * console output. Preferencias and Partida are static and shared between tests, so several tests
 * set the preferences they depend on before playing.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// La partida, por la escena GamePlay del anfitrión, elegida en la selección de nivel.
/// </summary>
public class GamePlayTests
{
    /// <summary>
    /// A box or capsule line takes exactly x, y, z and a rotation, and a spawner adds maximum
    /// population, maximum spawns and reload time; the Single() checks below need the lines with
    /// too few or too many fields, the unknown kind, the comment and the one with commas but no
    /// spaces all skipped.
    /// </summary>
    [Fact]
    public void Mapa_ColocaCajasCapsulasYGeneradores_YSaltaLasLineasMalas() {
        // Un dispositivo con coma decimal y punto de millares.
        CultureInfo cultura = CultureInfo.CurrentCulture;
        // The level file writes decimals with dots, so loading must not follow the current
        // culture: here the dot is a group separator, and a culture-dependent parse would read 0.1
        // as 1.
        CultureInfo coma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        coma.NumberFormat.NumberDecimalSeparator = ",";
        coma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = coma;
        Juego.Jugar("# comentario, 1, 1, 1, 0",
            "CAJA, 0.1, 0, 0.2, 45",
            "CAPSULA, -0.1, 0, 0, 0",
            "PUNTO_REGENERACION_ENEMIGOS, 0.3, 0, 0.3, 0, 2, 4, 1.5",
            "CAJA, 1, 1, 1",
            "CAPSULA, 1, 1, 1, 0, 9",
            "PUNTO_REGENERACION_ENEMIGOS, 1, 1, 1, 0",
            "MURO, 1, 1, 1, 0",
            "CAJA,1,1,1,0");
        CultureInfo.CurrentCulture = cultura;

        // The box is expected 0.065 above its listed y, while the capsule and spawner sit exactly
        // where they are listed; Cerca allows a distance under 1e-4.
        Juego.Cerca(new Vector3(0.1f, 0.065f, 0.2f), Juego.Hijos("Cajas").Single().position);
        Juego.Cerca(new Vector3(-0.1f, 0, 0), Juego.Hijos("Capsulas").Single().position);
        GeneradorDeEnemigos generador = Juego.Hijos("GeneradoresDeEnemigos").Single().GetComponent<GeneradorDeEnemigos>();
        Juego.Cerca(new Vector3(0.3f, 0, 0.3f), generador.transform.position);
        // The spawner's three extra fields, 2, 4 and 1.5, go in order to maxPoblacion,
        // maxGeneraciones and tiempoRecarga.
        Assert.Equal((2, 4, 1.5f), (generador.maxPoblacion, generador.maxGeneraciones, generador.tiempoRecarga));

        // The shipped levels 1 and 2 must each hold capsules, boxes and at least two spawners, and
        // their screen dumps must differ.
        string[] niveles = new string[2];
        for (int nivel = 1; nivel <= 2; nivel++) {
            Engine.Boot("SeleccionDeNivel");
            Juego.Orden("SeleccionDeNivel OnClickNivel " + nivel);
            Assert.True(Juego.Hijos("Capsulas").Length > 0 && Juego.Hijos("Cajas").Length > 0 && Juego.Hijos("GeneradoresDeEnemigos").Length >= 2);
            niveles[nivel - 1] = Consola.Pantalla();
        }
        Assert.NotEqual(niveles[0], niveles[1]);
    }

    [Fact]
    public void Enemigos_SalenConSuRecargaYTopes_CaminanALaCapsulaYExplotanAlTocarla() {
        // Difficulty sets the enemy speed in units per second, checked to three decimals over one
        // second of walking toward the capsule at the origin.
        foreach ((string dificultad, float velocidad) in new[] { ("Fácil", 0.05f), ("Normal", 0.06f), ("Difícil", 0.07f) }) {
            Preferencias.Dificultad = dificultad;
            Juego.Jugar("CAPSULA, 0, 0, 0, 0", "PUNTO_REGENERACION_ENEMIGOS, 0.3, 0, 0, 0, 2, 3, 1");
            // With a reload time of 1, no enemy may exist at 0.9 s and one must exist at 1.1 s.
            Juego.Orden("esperar 0.9");
            Transform generador = Juego.Hijos("GeneradoresDeEnemigos").Single();
            Assert.Equal(0, generador.childCount);
            Juego.Orden("esperar 0.2");
            Transform enemigo = generador.GetChild(0);
            Vector3 antes = enemigo.position;
            Juego.Orden("esperar 1");
            Assert.Equal(velocidad, Vector3.Distance(antes, enemigo.position), 3);
            Assert.True(enemigo.position.x < antes.x);
        }

        // This continues the Difícil round: maxPoblacion 2 limits the live enemies to two even
        // though three spawns are allowed.
        Juego.Orden("esperar 2");
        Transform spawner = Juego.Hijos("GeneradoresDeEnemigos").Single();
        Assert.Equal(2, spawner.childCount);
        Capsula capsula = Juego.Hijos("Capsulas").Single().GetComponent<Capsula>();
        // One enemy has now reached the capsule, which loses 10 life, and an explosion effect is
        // left under the spawner beside the remaining enemy.
        string salida = Juego.Salida("esperar 1.5");
        Assert.Equal(90, capsula.vida);
        Assert.Contains("[sound] fxExplosion", salida);
        Assert.Equal(new[] { "enemigo", "particulasExplosion" }, Juego.Hijos(spawner).Select(t => t.name).OrderBy(n => n));

        // All three spawns have now exploded, giving 100 − 3 × 10 = 70, the spawn count stops at
        // maxGeneraciones, and the effects are gone.
        Juego.Orden("esperar 12");
        Assert.Equal(70, capsula.vida);
        Assert.Equal(3, spawner.GetComponent<GeneradorDeEnemigos>().numGeneraciones);
        Assert.Equal(0, spawner.childCount);

        // An enemy retargeted with setTarget to (0.3, 5, 1) must walk toward +z and stay near x
        // 0.3 rather than heading for the capsule.
        Juego.Jugar("CAPSULA, 0, 0, 0, 0", "PUNTO_REGENERACION_ENEMIGOS, 0.3, 0, 0, 0, 1, 1, 1");
        Juego.Orden("esperar 1.1");
        Transform desviado = Juego.Hijos(Juego.Hijos("GeneradoresDeEnemigos").Single()).Single();
        desviado.GetComponent<Enemigo>().setTarget(new Vector3(0.3f, 5, 1));
        Juego.Orden("esperar 1");
        Assert.True(desviado.position.z > 0.05f && desviado.position.x > 0.29f);
    }

    [Fact]
    public void Disparos_PistolaUnoPorToqueAmetralladoraMientrasSePulsa_YCadaBlancoResponde() {
        Preferencias.VolumenFX = 4;
        Preferencias.Dificultad = "Fácil";
        Juego.Jugar("CAPSULA, 0, 0, 0, 0", "CAJA, 0.1, 0, 0, 0", "PUNTO_REGENERACION_ENEMIGOS, -0.2, 0, 0.2, 0, 1, 1, 1");
        Capsula capsula = Juego.Hijos("Capsulas").Single().GetComponent<Capsula>();
        Juego.Orden("esperar 0.5");
        Juego.Orden("apuntar 0 0 0");

        // Two presses with no time between must fire once; a VolumenFX of 4 shows in the sound log
        // as volume 0.40.
        string salida = Juego.Salida("BotonDerecho OnPointerDown", "BotonDerecho OnPointerDown");
        Assert.Single(Regex.Matches(salida, @"\[sound\] fxPistola at volume 0\.40"));
        Assert.Contains(Juego.Hijos("ARScene"), t => t.name == "particulasImpacto");
        Juego.Orden("esperar 0.5");
        // A pistol hit costs the capsule 34 life and the player 34 points (100 → 66, 0 → −34); the
        // second hit, 66 → 32, switches its mesh to the alerta material.
        Assert.Equal((66, -34), (capsula.vida, Partida.puntuacion));
        Assert.Equal("normal", capsula.GetComponentInChildren<MeshRenderer>().material.name);
        Juego.Orden("BotonDerecho OnPointerDown");
        Assert.Equal((32, -68), (capsula.vida, Partida.puntuacion));
        Assert.Equal("alerta", capsula.GetComponentInChildren<MeshRenderer>().material.name);

        // The box, listed at y 0, is aimed at its raised height of 0.065; the hit costs it 34
        // life, leaves the score as it was and pushes its rigidbody.
        Juego.Orden("apuntar 0.1 0.065 0");
        Juego.Orden("esperar 0.2");
        Juego.Orden("BotonDerecho OnPointerDown");
        Caja caja = Juego.Hijos("Cajas").Single().GetComponent<Caja>();
        Assert.Equal((66, -68), (caja.vida, Partida.puntuacion));
        Assert.True(caja.GetComponent<Rigidbody>().impulse.magnitude > 0);

        Transform enemigo = Juego.Hijos(Juego.Hijos("GeneradoresDeEnemigos").Single()).Single();
        Juego.Orden(Apuntar(enemigo));
        salida = Juego.Salida(() => {
            Juego.Orden("BotonIzquierdo OnPointerDown");
            for (int i = 0; i < 6; i++) {
                Juego.Orden(Apuntar(enemigo));
            }
        });
        // The machine gun also logs fxPistola; its three shots remove the enemy and raise the
        // score by 102, from −68 to 34.
        Assert.Equal(3, Regex.Matches(salida, "fxPistola").Count);
        Assert.Equal(34, Partida.puntuacion);
        Assert.Empty(Juego.Hijos("GeneradoresDeEnemigos").Single().gameObject.GetComponentsInChildren<Enemigo>());
        Assert.DoesNotContain("fxPistola", Juego.Salida("BotonIzquierdo OnPointerUp", "esperar 0.5"));
    }

    [Fact]
    public void PowerupX2_SaleUnaVezALos30s_SeVaA5sSinContarLaPausa_YDispararleDoblaElDano() {
        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        // The power-up must be absent at 29.9 s, present at 30.1 s, and within 0.15 of the centre
        // on x and z.
        Juego.Orden("esperar 29.9");
        Assert.DoesNotContain(Juego.Hijos("ARScene"), t => t.tag == "PowerupX2");
        Juego.Orden("esperar 0.2");
        Transform powerup = Juego.Hijos("ARScene").Single(t => t.tag == "PowerupX2");
        Assert.True(System.Math.Abs(powerup.position.x) <= 0.15f && System.Math.Abs(powerup.position.z) <= 0.15f);
        // It has lived about 3 s before the 5 s pause and about 5.1 s of play after 2.1 s more; it
        // must survive the resume and then be gone, so paused time does not count.
        Juego.Orden("esperar 3");
        Juego.Orden("GamePlay OnPausa");
        Juego.Orden("esperar 5");
        Juego.Orden("menu OnReanudarPartida");
        Assert.Contains(powerup, Juego.Hijos("ARScene"));
        Juego.Orden("esperar 2.1");
        Assert.DoesNotContain(powerup, Juego.Hijos("ARScene"));
        Juego.Orden("esperar 10");
        Assert.DoesNotContain(Juego.Hijos("ARScene"), t => t.tag == "PowerupX2");

        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        Juego.Orden("esperar 30.1");
        // Shooting the power-up removes it; the next capsule hit then deals 68, taking it from 100
        // to 32 and the score to −68 in one shot.
        Juego.Orden(Apuntar(Juego.Hijos("ARScene").Single(t => t.tag == "PowerupX2")));
        Juego.Orden("BotonDerecho OnPointerDown");
        Assert.DoesNotContain(Juego.Hijos("ARScene"), t => t.tag == "PowerupX2");
        Juego.Orden("apuntar 0 0 0");
        Juego.Orden("esperar 0.2");
        Juego.Orden("BotonDerecho OnPointerDown");
        Assert.Equal((32, -68), (Juego.Hijos("Capsulas").Single().GetComponent<Capsula>().vida, Partida.puntuacion));
    }

    [Fact]
    public void Contador_MuestraElTiempoYAlLlegarACeroSeGana_ConPuntuacionYArmasEnElHud() {
        // Without a saved table, the record place comes from the included table, in which 1,234
        // ranks fourth.
        Juego.TablaDeRecords(null);
        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        Juego.Orden("esperar 1");
        // The countdown starts at 60, so one second in it shows 59; the score is padded to ten
        // digits.
        Assert.Equal("59", Juego.Texto("Tiempo"));
        Assert.Equal("0000000000", Juego.Texto("Puntuacion"));
        Assert.Equal("pistola", GameObject.Find("HUDArmaPrimaria").GetComponent<Image>().sprite.name);
        Assert.Equal("ametralladora", GameObject.Find("HUDArmaSecundaria").GetComponent<Image>().sprite.name);

        Partida.puntuacion = 1234;
        // At 59.8 s play goes on; by 60.1 s the countdown has ended and FinDePartida shows the
        // score with a comma group separator.
        Juego.Orden("esperar 58.8");
        Assert.Equal("0000001234", Juego.Texto("Puntuacion"));
        Assert.Equal("GamePlay", Engine.CurrentScene);
        Juego.Orden("esperar 0.3");
        Assert.Equal("FinDePartida", Engine.CurrentScene);
        Assert.Equal("Has conseguido 1,234 puntos", Juego.Texto("txtPuntuacion"));
        Assert.Equal("Nuevo récord (4º)", Juego.Texto("txtRecord"));

        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        // A hand-made ContadorTiempo starting at 1 must raise FinContador exactly once within two
        // seconds.
        ContadorTiempo otro = new GameObject("otroContador").AddComponent<ContadorTiempo>();
        otro.UITexto = new GameObject("otroTiempo").AddComponent<Text>();
        otro.ValorInicial = 1;
        int finales = 0;
        otro.FinContador += (s, e) => finales++;
        Juego.Orden("esperar 2");
        Assert.Equal(1, finales);
        Assert.True(otro.Valor < 1.1f);
    }

    [Fact]
    public void Perder_SinCapsulasSeAcabaConHasPerdido_YSiVuelveAJugarElNivel() {
        // A level without capsules must not end by itself.
        Juego.Jugar("CAJA, 0.1, 0, 0, 0");
        Juego.Orden("esperar 0.5");
        Assert.Equal("GamePlay", Engine.CurrentScene);
        // The capsule made at run time takes three hits 0.2 s apart, 34 each (100 → 66 → 32 → −2),
        // after which the game is lost.
        ManejadorDeEscena3D.CrearCapsula(new Vector3(0, 0, 0), 0);
        Juego.Orden("apuntar 0 0 0");
        for (int i = 0; i < 3; i++) {
            Juego.Orden("BotonDerecho OnPointerDown");
            Juego.Orden("esperar 0.2");
        }

        Assert.Equal("FinDePartida", Engine.CurrentScene);
        Assert.Equal("HAS PERDIDO", Juego.Texto("txtPuntuacion"));
        // Answering yes replays the same level from a zero score with its single box rebuilt.
        Juego.Orden("FinDePartida OnSi");
        Assert.Equal("GamePlay", Engine.CurrentScene);
        Assert.Equal((0, "Map99"), (Partida.puntuacion, Partida.pathNivel));
        Assert.Single(Juego.Hijos("Cajas"));
    }

    [Fact]
    public void Pausa_ParaTiempoEnemigosYGeneradores_CambiaVolumenesYReanudaOTermina() {
        Preferencias.VolumenMusica = 5;
        Preferencias.VolumenFX = 5;
        Juego.Jugar("CAPSULA, 0, 0, 0, 0", "PUNTO_REGENERACION_ENEMIGOS, 0.3, 0, 0, 0, 5, 5, 1");
        // Pausing must freeze the countdown text, the enemy's position and spawning for three
        // seconds.
        Juego.Orden("esperar 1.5");
        Transform generador = Juego.Hijos("GeneradoresDeEnemigos").Single();
        Transform enemigo = generador.GetChild(0);

        Juego.Orden("GamePlay OnPausa");
        Assert.Equal(1, GameObject.Find("panelPausa").transform.localScale.x);
        Assert.Equal("05", GameObject.Find("SelectorVolumenMusica").transform.Find("Texto").GetComponent<Text>().text);
        string tiempo = Juego.Texto("Tiempo");
        Vector3 posicion = enemigo.position;
        Juego.Orden("esperar 3");
        Assert.Equal(tiempo, Juego.Texto("Tiempo"));
        Juego.Cerca(posicion, enemigo.position);
        Assert.Equal(1, generador.childCount);

        // Raising the music volume from 05 to 06 during the pause is saved once play resumes, and
        // play then restarts and lets the second enemy spawn.
        Juego.Orden("SelectorVolumenMusica OnSiguiente");
        Juego.Orden("menu OnReanudarPartida");
        Assert.Equal(0, GameObject.Find("panelPausa").transform.localScale.x);
        Assert.Contains("VolumenMusica:06", System.IO.File.ReadAllLines(Preferencias.path));
        Juego.Orden("esperar 1");
        Assert.NotEqual(tiempo, Juego.Texto("Tiempo"));
        Assert.NotEqual(posicion, enemigo.position);
        Assert.Equal(2, generador.childCount);

        // Lowering the FX volume to 04 and ending the match returns to the main menu with the
        // change saved.
        Juego.Orden("GamePlay OnPausa");
        Juego.Orden("SelectorVolumenFX OnAnterior");
        Juego.Orden("menu OnFinalizarPartida");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
        Assert.Contains("VolumenFX:04", System.IO.File.ReadAllLines(Preferencias.path));
    }

    [Fact]
    public void GeneradorDeEntidades_HaceSuCajaEnSuSitioUnaSolaVez() {
        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        // The level lists no box, yet none may exist at 0.5 s and exactly one must exist by 3.5 s
        // at (0.12, 0, −0.1).
        Juego.Orden("esperar 0.5");
        Assert.DoesNotContain(Juego.Hijos("ARScene"), t => t.tag == "Caja");
        Juego.Orden("esperar 3");
        Juego.Cerca(new Vector3(0.12f, 0, -0.1f), Juego.Hijos("ARScene").Single(t => t.tag == "Caja").position);
    }

    [Fact]
    public void Particulas_SeQuitanAlAcabarSuDuracion() {
        Juego.Jugar("CAPSULA, 0, 0, 0, 0");
        Juego.Orden("esperar 0.5");
        Juego.Orden("apuntar 0 0 0");
        Juego.Orden("BotonDerecho OnPointerDown");
        // The impact effect must last longer than 0.4 s and less than 0.6 s after the shot.
        Juego.Orden("esperar 0.4");
        Assert.Contains(Juego.Hijos("ARScene"), t => t.name == "particulasImpacto");
        Juego.Orden("esperar 0.2");
        Assert.DoesNotContain(Juego.Hijos("ARScene"), t => t.name == "particulasImpacto");
    }

    /// <summary>
    /// The invariant culture keeps dot decimals in the command even when the current culture uses
    /// commas.
    /// </summary>
    private static string Apuntar(Transform p_Objetivo) {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "apuntar {0} {1} {2}", p_Objetivo.position.x, p_Objetivo.position.y, p_Objetivo.position.z);
    }
}
