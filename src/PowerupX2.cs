using UnityEngine;

/// <summary>
/// A x2 pickup that destroys itself after 5 seconds of unpaused time.
/// </summary>
public class PowerupX2 : EntidadMapa
{
    private bool _pausa;
    private float tiempoUltimoInicio;
    private float tiempoTranscurrido;

    // Start is called before the first frame update
    void Start()
    {
        vida = 0;
        armadura = 0;
        indestructible = true;
        nombre = "PowerupX2";
        _pausa = false;


        tiempoUltimoInicio = Time.time;
        tiempoTranscurrido = 0.0f;
    }

    public void Update() {
        // si no está en pausa el avance es normal
        if (Partida.enPausa == true && _pausa == false)
        {
            _pausa = true;
        }
        else if (Partida.enPausa == false && _pausa == true)
        {
            Reanudar();
        }

        // se actualiza lavida y se comprueba
        if (_pausa == false){
            // The lifetime adds deltaTime, which timeScale 0 makes zero during pause anyway; it is
            // never reduced or reset.
            tiempoTranscurrido += Time.deltaTime;
            if (tiempoTranscurrido >= 5) {
                Destruir();
            }
        }
    }

    /// <summary>
    /// This only clears the pause flag; the recorded start time does not affect the lifetime.
    /// </summary>
    public void Reanudar(){
        if (_pausa == true){
            _pausa = false;

            tiempoUltimoInicio = Time.time;
        }
    }
}
