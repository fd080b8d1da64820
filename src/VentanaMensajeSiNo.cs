using UnityEngine;

/// <summary>
/// Script para generar una ventana de sí/no seleccionar si salir del juego
/// </summary>
public class VentanaMensajeSiNo : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Hidden at start by a zero scale.
		Ocultar();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Al pulsar sobre el botón de sí
	/// </summary>
	public void OnConfirmaSalir()
	{
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}

	/// <summary>
	/// Al pulsar sobre el botón de no
	/// </summary>
	public void OnCancelaSalir()
	{
		Ocultar();
	}

	/// <summary>
	/// Mostrar la ventana en el centro del popup
	/// </summary>
	public void Mostrar()
	{
		// Copies the parent's scale, so the window stays invisible while its parent is scaled to
		// zero.
		transform.localScale = transform.parent.transform.localScale;
	}

	/// <summary>
	/// Ocultar la ventana
	/// </summary>
	public void Ocultar()
	{
		transform.localScale = new Vector3(0, 0);
	}
}
