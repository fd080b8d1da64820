/*
 * Plays one-shot sound effects through a single AudioSource on the same object. The static methods
 * do nothing until Start sets the reference.
 */
using UnityEngine;

public class ManejadorDeSonido : MonoBehaviour
{
    private static ManejadorDeSonido reference;
    private AudioSource audioSource;

    public AudioClip fxPistola;
    public AudioClip fxEscopeta;
    public AudioClip fxExplosion;


    // Start is called before the first frame update
    void Start()
    {
        reference = this;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void ReproducirFxPistola() {
        if (reference != null) {
            // Effects play at a tenth of the user's effect volume, so a setting of 0.5 gives 0.05.
            reference.audioSource.PlayOneShot(reference.fxPistola, 0.1f * Preferencias.VolumenFX);
        }
    }

    public static void ReproducirFxExplosion() {
        if (reference != null) {
            reference.audioSource.PlayOneShot(reference.fxExplosion, 0.1f * Preferencias.VolumenFX);
        }
    }
}
