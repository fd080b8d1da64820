using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script para gestionar los posibles comportamientos del menú de pausa.
/// A tener cuenta: este juego funciona en dos dimensiones, aunque los objectos del Canvas no tienen profundidad: situar la camara a -10 en el eje Z para que se vea correctamente.
/// </summary>
public class MenuPausa : MonoBehaviour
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
	/// Handlers are subscribed before OnShow, so setting the saved values raises ValorHaCambiado
	/// and writes them straight back into Preferencias.
	/// </summary>
	void Start()
	{
		// Registro al evento ValorHaCambiado
		SelectorVolumenMusica.ValorHaCambiado += musica_ValorHaCambiado;
		SelectorVolumenFX.ValorHaCambiado += fx_ValorHaCambiado;
		// Y ya que estamos, inicializamos los valores
		OnShow();
	}

	void Update()
	{

	}

	/// <summary>
	/// Manejador para el evento ValorHaCambiado del navegador para el volumen de la música
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void musica_ValorHaCambiado(object sender, UI_NavegadorDeValores.NavegadorDeValoresEventArgs e)
	{
		// TryParse sets valor to 0 on failure, so a non-numeric entry mutes the music. Two-digit
		// entries parse normally, e.g. "05" gives 5.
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
	void fx_ValorHaCambiado(object sender, UI_NavegadorDeValores.NavegadorDeValoresEventArgs e)
	{
		int valor = 0;
		int.TryParse(e.Valor, out valor);
		Preferencias.VolumenFX = valor;

		string texto = string.Format("Nuevo valor FX: {0}", e.Valor);
		Debug.Log(texto);
	}

	/// <summary>
	/// Al pulsar el botón de Reanudar partida: oculta el menú y quita la pausa
	/// </summary>
	public void OnReanudarPartida()
	{
		// Saves before hiding, so volume changes made during the pause persist even if the game is
		// closed afterwards.
		Preferencias.Save();
		// Nos situamos en el GameObject principal que engloba todos los menús de pausa
		transform.parent.transform.localScale = new Vector3(0, 0);
		// Volver a colocar la bandera de enPausa a false
		ManejadorDeEscena3D.enPausa(false);
	}

	/// <summary>
	/// Al pulsar el botón de Finalizar partida
	/// </summary>
	public void OnFinalizarPartida()
	{
		// Saves before loading, because the scene change destroys this menu.
		Preferencias.Save();
		SceneManager.LoadScene("MenuPrincipal");
	}

	//////// Métodos / Propiedades de uso general

	/// <summary>
	/// Método para pre-cargar los valores anteriores
	/// </summary>
	public void OnShow()
	{
		// "00" matches the two-digit selector entries, e.g. 5 becomes "05". With no matching entry
		// the selector keeps its current value.
		SelectorVolumenMusica.ponerValorSiEsPosible(Preferencias.VolumenMusica.ToString("00"));
		SelectorVolumenFX.ponerValorSiEsPosible(Preferencias.VolumenFX.ToString("00"));
	}
}
