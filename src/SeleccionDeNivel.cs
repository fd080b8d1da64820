using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script para el menú de selección de nivel
/// </summary>
public class SeleccionDeNivel : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Cleared on entry so that a previous selection does not carry over.
		Partida.pathNivel = string.Empty;
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Iniciar escena Gameplay
	/// </summary>
	private void IniciarGameplay()
	{
	    SceneManager.LoadScene("GamePlay");
	}

	/// <summary>
	/// Al seleccionar un nivel
	/// </summary>
	/// <param name="nivel">Número del nivel</param>
	public void OnClickNivel(int nivel)
	{
		// For example, level 2 gives "Map2".
		Partida.pathNivel = "Map" + nivel;
		IniciarGameplay();
	}

	/// <summary>
	/// Al pulsar el botón de Volver a Menú Principal
	/// </summary>
	public void OnVolver()
	{
		SceneManager.LoadScene("MenuPrincipal");
	}
}
