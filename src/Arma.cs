/*
 * Holds the shared weapon stats and turns the rate of fire into a cooldown, with Disparar
 * recording when a shot was spent.
 */
using UnityEngine;

public class Arma
{
    public int cadencia;
    public string nombre;
    public int dano;
    public float precision;    // bala 0 a 1 alejandose

    public int municion;
    public bool municionInfinita;

    public float tiempoUltimoDisparo;
    public float tiempoMinimoEntreDisparos;

    public bool modoRafaga;

    /// <summary>
    /// A rate of 400 per minute gives 0.15 s; a rate of zero or below falls back to one second.
    /// </summary>
    public void CalcularTiempominimoEntreDisparos() {
        if (cadencia > 0) {
            tiempoMinimoEntreDisparos = 60.0f / cadencia;
        }
        else {
            tiempoMinimoEntreDisparos = 1.0f;
        }
    }

    public virtual void Disparar(Camera p_Camara) {
        if (municionInfinita) {
            tiempoUltimoDisparo = Time.time;
        }
        else {
            if (municion > 0) {
                municion--;
                tiempoUltimoDisparo = Time.time;
            }
        }
    }
}
