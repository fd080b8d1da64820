using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script para el menú de Salir
/// </summary>
public class SalirDelJuego : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnSi()
	{
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}

	public void OnNo()
	{
		SceneManager.LoadScene("MenuPrincipal");
	}
}
