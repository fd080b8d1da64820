/*
 * A map entity that keeps instantiating a prefab entity at its own position, at one-hundredth
 * scale, through the scene manager. It stops once maxGeneraciones have been made.
 */
using UnityEngine;

public class GeneradorDeEntidades : EntidadMapa
{
    public float tiempoRecarga;
    public int maxPoblacion;
    public int maxGeneraciones;
    public int numGeneraciones;
    public float tiempoUltimaGeneracion;

    public EntidadMapa prefabEntidadAGenerar;
    public ManejadorDeEscena3D manejadorDeEscena3D;


    // Start is called before the first frame update
    void Start()
    {
        // Start resets the reload time to 1 s and the population to 1, but keeps maxGeneraciones
        // as configured.
        tiempoRecarga = 1.0f;
        maxPoblacion = 1;
        numGeneraciones = 0;
        tiempoUltimaGeneracion = 0.0f;

        name = "generador";
    }

    private void GenerarEntidad() {
        Vector3 p_Escala = new Vector3(0.01f, 0.01f, 0.01f);
        EntidadMapa nuevaEntidad = manejadorDeEscena3D.GenerarEntidad (prefabEntidadAGenerar, transform.position, Quaternion.identity, p_Escala);

        tiempoUltimaGeneracion = Time.time;
        numGeneraciones++;
    }

    // Update is called once per frame
    void Update()
    {
        // With the 1 s reload, one entity appears per second until the limit is reached.
        if (numGeneraciones < maxGeneraciones &&
            Time.time - tiempoUltimaGeneracion >= tiempoRecarga){

            GenerarEntidad();
        }
    }
}
