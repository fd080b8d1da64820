using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Script para el menú de Opciones.
/// </summary>
public class MenuOpciones : MonoBehaviour
{
	/// <summary>
	/// Navegador para el control de volumen de la música
	/// </summary>
	public UI_NavegadorDeValores SelectorVolumenMusica;
	/// <summary>
	/// Navegador para el control del volumen de los efectos de sonido
	/// </summary>
	public UI_NavegadorDeValores SelectorVolumenFX;
	/// <summary>
	/// Navegador para el control de la dificultad
	/// </summary>
	public UI_NavegadorDeValores SelectorDificultad;
	/// <summary>
	/// Datos para el nombre del jugador
	/// </summary>
	public InputField nombreJugador;

	// Use this for initialization
	void Start()
	{
		// Registro al evento ValorHaCambiado
		SelectorVolumenMusica.ValorHaCambiado += musica_ValorHaCambiado;
		// Subscribed before the initial values are set, so loading them also passes through the
		// handlers.
		SelectorVolumenFX.ValorHaCambiado += fx_ValorHaCambiado;
		SelectorDificultad.ValorHaCambiado += dificultad_ValorHaCambiado;

		// Y ya que estamos, inicializamos los valores
		SelectorVolumenMusica.ponerValorSiEsPosible(Preferencias.VolumenMusica.ToString("00"));
		SelectorVolumenFX.ponerValorSiEsPosible(Preferencias.VolumenFX.ToString("00"));
		// The stored difficulty must match one of the selector's Valores exactly, e.g. "Normal",
		// or the display stays unchanged.
		SelectorDificultad.ponerValorSiEsPosible(Preferencias.Dificultad);

		// The name is only written back to Preferencias in OnDestroy.
		nombreJugador.text = Preferencias.NombreJugador;
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Al pulsar el botón de Volver a Menú Principal
	/// </summary>
	public void OnVolver()
	{
		// Leaving the scene destroys this menu, and that triggers OnDestroy, which saves.
		SceneManager.LoadScene("MenuPrincipal");
	}

	//////// Manejadores de eventos.

	/// <summary>
	/// Manejador para el evento ValorHaCambiado del navegador para el volumen de la música
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	static void musica_ValorHaCambiado(object sender, UI_NavegadorDeValores.NavegadorDeValoresEventArgs e)
	{
		// TryParse sets valor to 0 on failure, so a non-numeric entry becomes volume 0.
		int valor = 0;
		int.TryParse(e.Valor, out valor);
		Preferencias.VolumenMusica = valor;

		string texto = string.Format("Nuevo valor música: {0}", e.Valor);
		Debug.Log(texto);
	}

	/// <summary>
	/// Manejador para el evento ValorHaCambiado del navegador para el volumen de los efectos de sonido
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	static void fx_ValorHaCambiado(object sender, UI_NavegadorDeValores.NavegadorDeValoresEventArgs e)
	{
		int valor = 0;
		int.TryParse(e.Valor, out valor);
		Preferencias.VolumenFX = valor;

		string texto = string.Format("Nuevo valor FX: {0}", e.Valor);
		Debug.Log(texto);
	}

	/// <summary>
	/// Manejador para el evento ValorHaCambiado del navegador para la dificultad
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	static void dificultad_ValorHaCambiado(object sender, UI_NavegadorDeValores.NavegadorDeValoresEventArgs e)
	{
		// Stored as given. Load later turns any unknown text into "Fácil".
		Preferencias.Dificultad = e.Valor;

		string texto =string.Format("Nuevo valor dificultad: {0}", e.Valor);
		Debug.Log(texto);
	}

	/// <summary>
	/// Al destruir el menú se guardan los cambios sin necesidad de presionar ningún botón.
	/// </summary>
	void OnDestroy()
	{
		// Copies the field at destroy time, so name edits only count when leaving the scene.
		Preferencias.NombreJugador = nombreJugador.text;
		Preferencias.Save();
	}

}
