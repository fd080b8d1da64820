/*
 * Pulses a UI text's alpha between transparent and opaque every frame, and loads the MenuPrincipal
 * scene when OnEntrar is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PantallaInicial : MonoBehaviour
{
    public Text mensaje;

    private int direccion;
    private const float VELOCIDAD_EFECTO = 1.15f;
    private Color currentColor;

    // Start is called before the first frame update
    void Start()
    {
        currentColor = new Color(mensaje.color.r, mensaje.color.g, mensaje.color.b, mensaje.color.a);
        direccion = -1;
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha changes by 1.15 per second, so each fade takes about 0.87 s; the starting
        // direction of -1 fades out first.
        currentColor.a += direccion * Time.deltaTime * VELOCIDAD_EFECTO;
        
        if (currentColor.a < 0) {
            currentColor.a = 0;
        }

        if (currentColor.a > 1) {
            currentColor.a = 1;
        }

        // Clamping first makes these exact comparisons hit, reversing direction on the frame a
        // bound is reached.
        if (currentColor.a == 0 || currentColor.a == 1) {
            CambiarDireccionEfecto();
        }
        
        mensaje.color = currentColor;
   }

    private void CambiarDireccionEfecto() {
        if (direccion == 1) {
            direccion = -1;
        } else {
            direccion = 1;
        }
    }

    public void OnEntrar() {
        SceneManager.LoadScene("MenuPrincipal");
    }
}
