using UnityEngine;

/// <summary>
/// Clase para gestionar la canción de fondo.
/// </summary>
public class MusicaDeFondo : MonoBehaviour
{
	/// <summary>
	/// Inicio.
	/// </summary>
	void Start()
	{
		AudioSource musica = GetComponent<AudioSource>();
		// Leer las preferencias de volumen de la música
		musica.volume = 0.1f * Preferencias.VolumenMusica;
		musica.Play(0);
	}

	// Update is called once per frame
	void Update()
	{
	}
}
