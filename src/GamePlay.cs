/*
 * Drives a match. It fires the weapons held in Partida while their buttons are pressed, and spawns
 * one damage power-up once the time counter reaches 30. It loads the end scene when the timer ends
 * or the capsules are lost. The static button handlers reach the live instance through the
 * reference set in Start, so they must not be called before Start runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GamePlay : MonoBehaviour
{
    public ContadorTiempo contadorTiempo;

    private static GamePlay reference;

    // Start is called before the first frame update
    void Start()
    {
        reference = this;

        contadorTiempo.FinContador += new EventHandler(OnFinContadorTiempo);

        // panel de a pausa
        panelPausa.transform.localScale = new Vector3(0.0f, 0.0f);

        HUDArmaPrimaria.SetImagen(ArmaYMunicion.EIcono.pistola);
        HUDArmaSecundaria.SetImagen(ArmaYMunicion.EIcono.ametralladora);

        ManejadorDeEscena3D.enPausa(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (reference.isBotonIzquierdoPresionado && Partida.armaSecundaria != null) {
            Partida.armaSecundaria.Disparar(reference.cam);

            // Single-shot weapons clear the held flag after one call, so a press fires at most
            // once. Burst weapons keep firing each frame, limited by their own cooldown.
            if (Partida.armaSecundaria.modoRafaga == false) {
                reference.isBotonIzquierdoPresionado = false;
            }
        }

        if (reference.isBotonDerechoPresionado && Partida.armaPrimaria != null) {
            Partida.armaPrimaria.Disparar(reference.cam);

            if (Partida.armaPrimaria.modoRafaga == false) {
                reference.isBotonDerechoPresionado = false;
            }
        }

        // While the flag in Partida stays set, no further power-up is spawned. The one spawned
        // lands within ±0.15 on x and z, at a height of 2.
        if (reference.contadorTiempo.Valor >= 30.0f && Partida.powerupx2Generado == false) {
            float p_posicionX = UnityEngine.Random.Range(-0.15f, 0.15f);
            float p_posicionZ = UnityEngine.Random.Range(-0.15f, 0.15f);
            ManejadorDeEscena3D.CrearPowerupX2(new Vector3(p_posicionX, 2.0f, p_posicionZ));

            Partida.powerupx2Generado = true;
        }
    }

    /// <summary>
    /// Raised by the time counter's FinContador event, which Start subscribes to.
    /// </summary>
    private void OnFinContadorTiempo(object sender, EventArgs e) {
        // final partida
        SceneManager.LoadScene("FinDePartida");
    }

    public static void OnCapsulasDestruidas() {
        // capsulas destruidas
        Partida.perdedor = true;
        SceneManager.LoadScene("FinDePartida");
    }

    public static void OnBotonIzquierdoDown(){
        reference.isBotonIzquierdoPresionado = true;
    }

    public static void OnBotonIzquierdoUp(){
        reference.isBotonIzquierdoPresionado = false;
    }

    public static void OnBotonDerechoDown(){
        reference.isBotonDerechoPresionado = true;
    }

    public static void OnBotonDerechoUp(){
        reference.isBotonDerechoPresionado = false;
    }

    public void OnPausa(){
        reference.panelPausa.transform.localScale = new Vector3(1.0f, 1.0f);
        reference.panelPausa.transform.Find("menu").GetComponent<MenuPausa>().OnShow();
        ManejadorDeEscena3D.enPausa(true);
    }

    public Camera cam;
    public GameObject panelPausa;

    private bool isBotonIzquierdoPresionado;
    private bool isBotonDerechoPresionado;

    public ArmaYMunicion HUDArmaPrimaria;
    public ArmaYMunicion HUDArmaSecundaria;
}
