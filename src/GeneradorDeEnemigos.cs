/*
 * Spawns enemies at its own position as children of its own transform, and passes the pause state
 * on to them.
 */
using UnityEngine;

public class GeneradorDeEnemigos : MonoBehaviour
{
    public float tiempoRecarga;
    public int maxPoblacion;
    public int maxGeneraciones;
    public int numGeneraciones;
    public float tiempoUltimaGeneracion;

    // Start is called before the first frame update
    void Start()
    {
        tiempoUltimaGeneracion = 0.0f;

        name = "generador";
    }

    private void GenerarEnemigo() {
        Enemigo enemigo = ManejadorDeEscena3D.CrearEnemigo(transform.position, 0.0f, transform);

        tiempoUltimaGeneracion = Time.time;
        numGeneraciones++;
    }

    // Update is called once per frame
    void Update()
    {
        // Enemies are created as children of this object, so childCount is the live population. A
        // spawn needs four things: no pause, generations left, the reload time elapsed, and room
        // below maxPoblacion.
        if (Partida.enPausa == false &&
            numGeneraciones < maxGeneraciones &&
            Time.time - tiempoUltimaGeneracion >= tiempoRecarga &&
            gameObject.transform.childCount < maxPoblacion) {

            GenerarEnemigo();
        }
    }

    public void enPausa(bool p_EstadoPausa) {
        int childs = transform.childCount;
        // Children without an Enemigo component are skipped.
        for (int i = 0; i < childs; i++) {
            Enemigo enemigo = transform.GetChild(i).gameObject.GetComponent<Enemigo>();
            if (enemigo != null) {
                enemigo.enPausa(p_EstadoPausa);
            }
        }
    }
}
