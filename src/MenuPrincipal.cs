using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script para el menú Principal.
/// </summary>
public class MenuPrincipal : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Al pulsar el botón de Jugar
	/// </summary>
	public void OnJugar()
	{
		// Each button loads a scene by name, and that name must match a scene in the build.
		SceneManager.LoadScene("SeleccionDeNivel");
	}

	/// <summary>
	/// Al pulsar el botón de Preferencias
	/// </summary>
	public void OnOpciones()
	{
		SceneManager.LoadScene("MenuOpciones");
	}

	/// <summary>
	/// Al pular el botón de Ver puntuaciones
	/// </summary>
	public void OnPuntuaciones()
	{
		SceneManager.LoadScene("Scoreboard");
	}

	/// <summary>
	/// Al pulsar el botón de Salir
	/// </summary>
	public void OnSalir()
	{
		// Quitting goes through a confirmation scene rather than closing the game directly.
		SceneManager.LoadScene("SalirDelJuego");
	}
}
