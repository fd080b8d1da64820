/*
 * Holds scene-wide state for the AR level and creates its objects. A static reference set in Start
 * lets static methods instantiate particles, boxes, capsules, power-ups, enemy generators and
 * enemies under the tracked AR object or its named groups. Pausing freezes time and is passed on
 * to each enemy generator. Update watches the capsule group so that losing the last capsule
 * reports defeat to GamePlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.XR.Interaction;

public class ManejadorDeEscena3D : MonoBehaviour
{
    private static ManejadorDeEscena3D reference;

    public ARTrackedObject arScene;
    private GameObject generadoresDeEnemigos;
    private GameObject capsulas;
    private GameObject cajas;
    private bool hayCapsulas;

    public ParticleSystem particulasImpacto;

    public GeneradorDeEntidades generadorCaja1;
    public Capsula capsula;
    public Caja caja;
    public Enemigo enemigo;
    public GeneradorDeEnemigos generadorEnemigos;
    public PowerupX2 powerupX2;

    // Start is called before the first frame update
    void Start()
    {
        reference = this;

        // The groups are found by child name under the AR object. Update and the generator,
        // capsule and box factories depend on them.
        generadoresDeEnemigos = arScene.transform.Find("GeneradoresDeEnemigos").gameObject;
        capsulas = arScene.transform.Find("Capsulas").gameObject;
        cajas = arScene.transform.Find("Cajas").gameObject;
    }

    public GameObject GenerarEntidad(GameObject p_prefab, Vector3 p_posicion, Quaternion p_rotacion, Vector3 p_escala) {
        // The true flag keeps the world placement while parenting. Position, rotation and scale
        // are then set explicitly, the scale being local to the AR object.
        GameObject nuevo = GameObject.Instantiate (p_prefab, arScene.transform, true);

        nuevo.transform.position = p_posicion;
        nuevo.transform.rotation = p_rotacion;
        nuevo.transform.localScale = p_escala;

        return nuevo;
    }

    public EntidadMapa GenerarEntidad(EntidadMapa p_prefab, Vector3 p_posicion, Quaternion p_rotacion, Vector3 p_escala) {
        EntidadMapa nuevo = GameObject.Instantiate (p_prefab, arScene.transform, true);

        nuevo.transform.position = p_posicion;
        nuevo.transform.rotation = p_rotacion;
        nuevo.transform.localScale = p_escala;

        return nuevo;
    }

    public static ManejadorDeEscena3D getReference() {
        return reference;
    }

    public static ParticleSystem CrearParticulasImpacto(Vector3 p_Posicion, Quaternion p_Rotacion) {
        if (reference != null) {
            // Impact particles go under the AR object, not under the object that was hit.
            return Instantiate(reference.particulasImpacto, p_Posicion, p_Rotacion, reference.arScene.transform);
        }

        return null;
    }

    public static Capsula CrearCapsula(Vector3 p_Posicion, float p_RotacionY) {
        if (reference != null && reference.capsulas != null) {
            return Instantiate(reference.capsula, p_Posicion, Quaternion.Euler(0, p_RotacionY, 0), reference.capsulas.transform);
        }

        return null;
    }

    public static PowerupX2 CrearPowerupX2(Vector3 p_Posicion) {
        if (reference != null) {
            return Instantiate(reference.powerupX2, p_Posicion, Quaternion.Euler(0, 0, 0), reference.arScene.transform);
        }

        return null;
    }

    public static Caja CrearCaja(Vector3 p_Posicion, float p_RotacionY) {
        if (reference != null && reference.cajas != null) {
            // Boxes are lifted 0.015 above the given point. Mapa already adds 0.05, so a file y of
            // 0 ends at 0.065.
            return Instantiate(reference.caja, p_Posicion + new Vector3(0.0f, 0.015f, 0.0f), Quaternion.Euler(0, p_RotacionY, 0), reference.cajas.transform);
        }

        return null;
    }

    public static GeneradorDeEnemigos CrearGeneradorDeEnemigos(Vector3 p_Posicion, float p_RotacionY, int p_PoblacionMaxima, int p_GeneracionesMaximas, float p_TiempoRecarga) {
        if (reference != null) {
            GeneradorDeEnemigos generador = Instantiate(reference.generadorEnemigos, p_Posicion, Quaternion.Euler(0, p_RotacionY, 0), reference.generadoresDeEnemigos.transform);

            // The limits are written right after instantiation, before the generator's Start runs,
            // and that Start does not reset them.
            generador.maxPoblacion = p_PoblacionMaxima;
            generador.maxGeneraciones = p_GeneracionesMaximas;
            generador.tiempoRecarga = p_TiempoRecarga;

            return generador;
        }

        return null;
    }

    public static Enemigo CrearEnemigo(Vector3 p_Posicion, float p_RotacionY, Transform p_Parent) {
        if (reference != null) {
            // With no capsules the enemy heads for the origin. Otherwise it picks a random
            // capsule: with three capsules, Range(0, 3) returns child 0, 1 or 2.
            Vector3 objetivo = new Vector3(0, 0, 0);
            if (reference.capsulas != null) {
                int hijos = reference.capsulas.transform.childCount;

                if (hijos > 0) {
                    int random = UnityEngine.Random.Range(0, hijos);
                    objetivo = reference.capsulas.transform.GetChild(random).transform.position;
                }
            }

            Enemigo nuevo = Instantiate(reference.enemigo, p_Posicion, Quaternion.Euler(0, p_RotacionY, 0), p_Parent);
            if (nuevo != null) {
                // The target field is set directly, and Enemigo.Update hands it to the agent on
                // the next frame.
                nuevo.target = objetivo;

                // según la dificultad elejida la velocidad y aceleración de los enemigos cambia
                switch (Preferencias.Dificultad) {
                    case "Fácil":
                        nuevo.setNivelFacil();
                        break;
                    case "Normal":
                        nuevo.setNivelNormal();
                        break;
                    case "Difícil":
                        nuevo.setNivelDificil();
                        break;
                }
            }
            else {
                PanelDebug.staticAddTextoDerecha("enemy null");
            }

            // A failed instantiation is reported on the debug panel and returned as null.
            return nuevo;
        }

        return null;
    }

    public static void enPausa(bool p_EstadoPausa) {
        Partida.enPausa = p_EstadoPausa;

        // A time scale of 0 stops Time.time and deltaTime, which freezes weapon cooldowns, spawn
        // timers and physics.
        Time.timeScale = p_EstadoPausa == true ? 0 : 1;

        if (reference.generadoresDeEnemigos != null) {
            int childs = reference.generadoresDeEnemigos.transform.childCount;
            for (int i = 0; i < childs; i++) {
                GeneradorDeEnemigos generador = reference.generadoresDeEnemigos.transform.GetChild(i).gameObject.GetComponent<GeneradorDeEnemigos>();
                if (generador != null) {
                    generador.enPausa(p_EstadoPausa);
                }
            }
        }
    }

    public static List<Transform> getCapsulas() {
        // Returns a new list of the capsule transforms as they are now; later changes to the group
        // do not alter it.
        int childs = getReference().capsulas.transform.childCount;
        List<Transform> lista = new List<Transform>();

        for (int i = 0; i < childs; i++) {
            Transform hijo = getReference().capsulas.transform.GetChild(i);
            lista.Add(hijo);
        }

        return lista;
    }

    void Update(){
        // Once a level has loaded with capsulas, losing the last one ends the game, once. Before any
        // capsula is in the group there is nothing to lose.
        if (reference.capsulas.transform.childCount > 0) {
            hayCapsulas = true;
        }
        else if (hayCapsulas) {
            hayCapsulas = false;
            GamePlay.OnCapsulasDestruidas();
        }
    }
}
