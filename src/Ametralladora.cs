/*
 * Defines the automatic weapon. Its constructor fixes its stats. On each allowed shot it casts a
 * ray from the centre of the camera view and acts on the first collider hit according to its tag:
 * damage, push, score or the damage multiplier. The cooldown test reads the time stored by
 * Arma.Disparar, so base.Disparar has to run first for a shot to count.
 */
using UnityEngine;

public class Ametralladora: Arma
{
    public Ametralladora() {
        // Shots per minute; 60 / 700 gives about 0.086 s between shots.
        cadencia = 700;
        nombre = "Ametralladora";
        dano = 34;
        precision = 1;    // bala 0 a 1 alejandose

        municion = 0;
        municionInfinita = true;

        // Burst mode lets GamePlay keep calling Disparar while the button is held, so only the
        // cooldown limits the rate.
        modoRafaga = true;

        CalcularTiempominimoEntreDisparos();
    }

    public override void Disparar(Camera p_Camara) {
        if (Time.time - tiempoUltimoDisparo >= tiempoMinimoEntreDisparos){
            base.Disparar(null);

            ManejadorDeSonido.ReproducirFxPistola();

            // instanciar imapcto;
            Ray ray = p_Camara.ViewportPointToRay(new Vector3(0.5f, 0.5f));
            RaycastHit raycastHit;
            if (Physics.Raycast(ray, out raycastHit)) {

                ManejadorDeEscena3D.CrearParticulasImpacto(raycastHit.point, Quaternion.identity);

                Vector3 directionBala = raycastHit.point - p_Camara.transform.position;

                switch (raycastHit.transform.tag) {
                    // Damage and score use the same product. That is 34 with a multiplier of 1, or
                    // 68 after a power-up sets it to 2.
                    case "Enemigo":
                        {
                            raycastHit.rigidbody.AddForceAtPosition(directionBala.normalized * 0.5f, raycastHit.point, ForceMode.Impulse);

        			        Enemigo enemigo = raycastHit.transform.GetComponent<Enemigo>();
        			        enemigo.RecibirDano(dano * Partida.multiplicadorDano);
        			        Partida.puntuacion += dano * Partida.multiplicadorDano;
                        }
                        break;

                    case "Caja":
                        {
                    	    raycastHit.rigidbody.AddForceAtPosition(directionBala.normalized * 2.5f, raycastHit.point, ForceMode.Impulse);

        			        Caja caja = raycastHit.transform.GetComponent<Caja>();
                            caja.RecibirDano(dano * Partida.multiplicadorDano);
                        }
                        break;

                    case "Capsula":
                        {
        			        Capsula capsula = raycastHit.transform.GetComponent<Capsula>();
        			        capsula.RecibirDano(dano * Partida.multiplicadorDano);
                            // Hitting a capsule takes the damage dealt away from the player's
                            // score.
                            Partida.puntuacion -= dano * Partida.multiplicadorDano;
                        }
                        break;

                    case "PowerupX2":
                        {
        			        PowerupX2 powerup = raycastHit.transform.GetComponent<PowerupX2>();
        			        powerup.Destruir();

                            Partida.multiplicadorDano = 2;
                        }
                        break;
                }
            }
        }
    }
}
