/*
 * Registers a builder for each named scene and, in each builder, creates the objects, components
 * and field values that the game's scripts read. The engine runs a builder when its scene loads
 * and calls the pending Start methods afterwards, so the builders only create objects and wire
 * references. Shared helpers make named objects under an optional parent, texts, value selectors,
 * background music, weapon HUDs and prefabs. GamePlay is the largest builder: it wires the marker
 * groups, spawners, prefabs, sound, camera, counters, HUD and pause menu into the GamePlay and
 * ManejadorDeEscena3D components.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Experimental.XR.Interaction;

/// <summary>
/// Constructores de las escenas: hacen lo que harían los ficheros de escena del motor, con los
/// objetos, componentes y valores del inspector que los scripts esperan.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Eleven zero-padded strings, "00" to "10", used as the values of both volume selectors.
    /// </summary>
    private static readonly string[] volumenes = Enumerable.Range(0, 11).Select(i => i.ToString("00")).ToArray();

    public static void Registrar() {
        // These names must match the ones the game loads; loading a name that is not registered
        // only logs a message. Registering a name again keeps the last builder.
        Engine.RegisterScene("PantallaInicial", EscenaPantallaInicial);
        Engine.RegisterScene("MenuPrincipal", EscenaMenuPrincipal);
        Engine.RegisterScene("SeleccionDeNivel", () => Objeto("SeleccionDeNivel").AddComponent<SeleccionDeNivel>());
        Engine.RegisterScene("SalirDelJuego", () => Objeto("SalirDelJuego").AddComponent<SalirDelJuego>());
        Engine.RegisterScene("MenuOpciones", EscenaMenuOpciones);
        Engine.RegisterScene("Scoreboard", EscenaScoreboard);
        Engine.RegisterScene("FinDePartida", EscenaFinDePartida);
        Engine.RegisterScene("GamePlay", EscenaGamePlay);
    }

    private static void EscenaPantallaInicial() {
        GameObject pantalla = Objeto("PantallaInicial");
        // The text is a child of the PantallaInicial object and is also handed to its script.
        Text mensaje = Texto("mensaje", "Toca la pantalla para empezar", pantalla);
        pantalla.AddComponent<PantallaInicial>().mensaje = mensaje;
    }

    private static void EscenaMenuPrincipal() {
        Objeto("MenuPrincipal").AddComponent<MenuPrincipal>();
        Musica();
        // The question text sits under a "Ventana" object, and VentanaMensajeSiNo goes on that
        // text's own object.
        GameObject ventana = Texto("VentanaMensajeSiNo", "¿Quieres salir del juego?", Objeto("Ventana")).gameObject;
        ventana.AddComponent<VentanaMensajeSiNo>();
    }

    private static void EscenaMenuOpciones() {
        // A null parent leaves these selectors at the root of the scene.
        UI_NavegadorDeValores musica = Selector("SelectorVolumenMusica", volumenes, null);
        UI_NavegadorDeValores fx = Selector("SelectorVolumenFX", volumenes, null);
        UI_NavegadorDeValores dificultad = Selector("SelectorDificultad", new string[] { "Fácil", "Normal", "Difícil" }, null);
        InputField nombre = Objeto("nombreJugador").AddComponent<InputField>();

        MenuOpciones menu = Objeto("MenuOpciones").AddComponent<MenuOpciones>();
        menu.SelectorVolumenMusica = musica;
        menu.SelectorVolumenFX = fx;
        menu.SelectorDificultad = dificultad;
        menu.nombreJugador = nombre;
    }

    private static void EscenaScoreboard() {
        // Cada fila: puesto, nombre y puntos, en ese orden de hijos.
        for (int i = 1; i <= 5; i++) {
            GameObject fila = Objeto("score" + i);
            Texto("puesto", i + "º", fila);
            Texto("nombre", "", fila);
            Texto("puntos", "", fila);
        }
        Objeto("ScoreboardController").AddComponent<ScoreboardController>();
    }

    private static void EscenaFinDePartida() {
        Text puntuacion = Texto("txtPuntuacion", "", null);
        Text record = Texto("txtRecord", "", null);
        FinDePartida fin = Objeto("FinDePartida").AddComponent<FinDePartida>();
        fin.txtPuntuacion = puntuacion;
        fin.txtRecord = record;
    }

    private static void EscenaGamePlay() {
        // El marcador y sus grupos; el mapa se carga en ellos.
        GameObject escenaAR = Objeto("ARScene");
        ARTrackedObject marcador = escenaAR.AddComponent<ARTrackedObject>();
        Objeto("GeneradoresDeEnemigos", escenaAR);
        Objeto("Capsulas", escenaAR);
        Objeto("Cajas", escenaAR);

        ManejadorDeEscena3D manejador = Objeto("ManejadorDeEscena3D").AddComponent<ManejadorDeEscena3D>();
        manejador.arScene = marcador;
        // Impact particles live 0.5 s after each Play, and explosion particles live 1 s.
        manejador.particulasImpacto = Particulas<ParticulasImpacto>("particulasImpacto", 0.5f);
        manejador.capsula = PrefabCapsula();
        // The box prefab has radius 0.015 and a Rigidbody. The stub engine reports contacts only
        // when at least one of the two spheres has a Rigidbody, so powerupX2, which has none,
        // collides only with objects that do.
        manejador.caja = Prefab<Caja>("caja", "Caja", 0.015f, true);
        manejador.enemigo = PrefabEnemigo(manejador.particulasImpacto, Particulas<Particulas>("particulasExplosion", 1.0f));
        // A bare prefab with only the spawner script: no collider and no tag.
        manejador.generadorEnemigos = Engine.CreatePrefab("generadorEnemigos").AddComponent<GeneradorDeEnemigos>();
        manejador.powerupX2 = Prefab<PowerupX2>("powerupX2", "PowerupX2", 0.02f, false);

        GameObject sonido = Objeto("ManejadorDeSonido");
        sonido.AddComponent<AudioSource>();
        ManejadorDeSonido manejadorDeSonido = sonido.AddComponent<ManejadorDeSonido>();
        manejadorDeSonido.fxPistola = new AudioClip { name = "fxPistola" };
        manejadorDeSonido.fxEscopeta = new AudioClip { name = "fxEscopeta" };
        manejadorDeSonido.fxExplosion = new AudioClip { name = "fxExplosion" };
        Musica();

        GameObject generadorCaja = Objeto("generadorCaja1");
        // Places the single box spawner at (0.12, 0, -0.1).
        generadorCaja.transform.position = new Vector3(0.12f, 0.0f, -0.1f);
        GeneradorDeEntidades generador = generadorCaja.AddComponent<GeneradorDeEntidades>();
        generador.prefabEntidadAGenerar = manejador.caja;
        generador.manejadorDeEscena3D = manejador;
        // This spawner creates at most one box.
        generador.maxGeneraciones = 1;
        manejador.generadorCaja1 = generador;

        Objeto("Partida").AddComponent<Partida>();

        // La cámara del dispositivo: encima y delante del marcador, mirándolo.
        GameObject camara = Objeto("Camara");
        // The camera sits above and behind the origin. It looks along (0, -0.35, 0.45), straight
        // at the origin, which LookRotation turns into a pitch of about 37.9 degrees about x with
        // no yaw.
        camara.transform.position = new Vector3(0.0f, 0.35f, -0.45f);
        camara.transform.rotation = Quaternion.LookRotation(new Vector3(0.0f, -0.35f, 0.45f));
        Camera cam = camara.AddComponent<Camera>();

        Text tiempo = Texto("Tiempo", "", null);
        ContadorTiempo contador = Objeto("ContadorTiempo").AddComponent<ContadorTiempo>();
        contador.UITexto = tiempo;
        // The countdown starts from 60.
        contador.ValorInicial = 60;

        GameObject puntuacion = Texto("Puntuacion", "", null).gameObject;
        puntuacion.AddComponent<ContadorPuntuacion>();

        ArmaYMunicion primaria = Hud("HUDArmaPrimaria");
        ArmaYMunicion secundaria = Hud("HUDArmaSecundaria");
        Objeto("BotonIzquierdo").AddComponent<UIBotonIzquierdo>();
        Objeto("BotonDerecho").AddComponent<UIBotonDerecho>();

        GameObject panelDebug = Objeto("PanelDebug");
        PanelDebug depuracion = panelDebug.AddComponent<PanelDebug>();
        depuracion.textoIzquierda = Texto("textoIzquierda", "", panelDebug);
        depuracion.textoDerecha = Texto("textoDerecha", "", panelDebug);

        GameObject panelPausa = Objeto("panelPausa");
        GameObject menu = Objeto("menu", panelPausa);
        // These selectors reuse the names from MenuOpciones but live under panelPausa/menu in this
        // scene.
        UI_NavegadorDeValores musica = Selector("SelectorVolumenMusica", volumenes, menu);
        UI_NavegadorDeValores fx = Selector("SelectorVolumenFX", volumenes, menu);
        MenuPausa menuPausa = menu.AddComponent<MenuPausa>();
        menuPausa.SelectorVolumenMusica = musica;
        menuPausa.SelectorVolumenFX = fx;

        GamePlay juego = Objeto("GamePlay").AddComponent<GamePlay>();
        juego.contadorTiempo = contador;
        juego.cam = cam;
        juego.panelPausa = panelPausa;
        juego.HUDArmaPrimaria = primaria;
        juego.HUDArmaSecundaria = secundaria;
    }

    /// <summary>
    /// With no parent, the object stays at the root of the scene.
    /// </summary>
    private static GameObject Objeto(string p_Nombre, GameObject p_Padre = null) {
        GameObject objeto = new GameObject(p_Nombre);
        if (p_Padre != null) {
            objeto.transform.parent = p_Padre.transform;
        }
        return objeto;
    }

    private static Text Texto(string p_Nombre, string p_Texto, GameObject p_Padre) {
        Text texto = Objeto(p_Nombre, p_Padre).AddComponent<Text>();
        texto.text = p_Texto;
        return texto;
    }

    /// <summary>
    /// Un navegador de valores con su hijo "Texto", que debe existir antes de su Start.
    /// </summary>
    private static UI_NavegadorDeValores Selector(string p_Nombre, string[] p_Valores, GameObject p_Padre) {
        GameObject selector = Objeto(p_Nombre, p_Padre);
        // Shows the first value until the navigator changes it, so p_Valores needs at least one
        // entry.
        Texto("Texto", p_Valores[0], selector);
        UI_NavegadorDeValores navegador = selector.AddComponent<UI_NavegadorDeValores>();
        navegador.Valores = p_Valores;
        return navegador;
    }

    private static void Musica() {
        GameObject musica = Objeto("MusicaDeFondo");
        // The clip is set before MusicaDeFondo is added, so the source already holds it when the
        // script starts.
        musica.AddComponent<AudioSource>().clip = new AudioClip { name = "musica" };
        musica.AddComponent<MusicaDeFondo>();
    }

    private static ArmaYMunicion Hud(string p_Nombre) {
        GameObject hud = Objeto(p_Nombre);
        ArmaYMunicion arma = hud.AddComponent<ArmaYMunicion>();
        arma.imagen = hud.AddComponent<Image>();
        arma.txtValor = hud.AddComponent<Text>();
        // Iconos en blanco, en el orden de EIcono.
        arma.iconos = new Sprite[] { new Sprite { name = "pistola" }, new Sprite { name = "ametralladora" }, new Sprite { name = "granada" } };
        return arma;
    }

    /// <summary>
    /// Built through CreatePrefab, so the prefab receives no messages. It is given the tag and
    /// sphere radius first, an optional Rigidbody, and finally T, which is returned.
    /// </summary>
    private static T Prefab<T>(string p_Nombre, string p_Etiqueta, float p_Radio, bool p_ConRigidbody) where T : Component, new() {
        GameObject prefab = Engine.CreatePrefab(p_Nombre);
        prefab.tag = p_Etiqueta;
        prefab.AddComponent<SphereCollider>().radius = p_Radio;
        if (p_ConRigidbody) {
            prefab.AddComponent<Rigidbody>();
        }
        return prefab.AddComponent<T>();
    }

    private static Capsula PrefabCapsula() {
        Capsula capsula = Prefab<Capsula>("capsula", "Capsula", 0.02f, false);
        // The mesh lives on a child named "malla" with the "normal" material; "alerta" is held
        // separately in alertMaterial.
        Objeto("malla", capsula.gameObject).AddComponent<MeshRenderer>().material = new Material { name = "normal" };
        capsula.alertMaterial = new Material { name = "alerta" };
        return capsula;
    }

    private static Enemigo PrefabEnemigo(ParticleSystem p_Impacto, ParticleSystem p_Explosion) {
        Enemigo enemigo = Prefab<Enemigo>("enemigo", "Enemigo", 0.01f, true);
        // Enemies start with vida 100 and move with a NavMeshAgent.
        enemigo.vida = 100;
        enemigo.navagent = enemigo.gameObject.AddComponent<NavMeshAgent>();
        enemigo.particulasImpacto = p_Impacto;
        enemigo.particulasExplosion = p_Explosion;
        return enemigo;
    }

    /// <summary>
    /// Returns the ParticleSystem, not the T component that is added beside it.
    /// </summary>
    private static ParticleSystem Particulas<T>(string p_Nombre, float p_Duracion) where T : Component, new() {
        GameObject prefab = Engine.CreatePrefab(p_Nombre);
        ParticleSystem particulas = prefab.AddComponent<ParticleSystem>();
        particulas.duration = p_Duracion;
        prefab.AddComponent<T>();
        return particulas;
    }
}
