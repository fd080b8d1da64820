using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Script para asignar en un bloque de UI (UIButton) para elegir valores. Por ejemplo, para cambiar el volumen de la música o dificultad
/// </summary>
public class UI_NavegadorDeValores : MonoBehaviour
{
	/// <summary>
	/// Proporcionar: Arreglo de valores
	/// </summary>
	public string[] Valores;

	/// <summary>
	/// Evento para estar a la escucha cuando el valor haya sido cambiado
	/// </summary>
	public event EventHandler<NavegadorDeValoresEventArgs> ValorHaCambiado;

	/// <summary>
	/// Es el índice de orden del arreglo. Por defecto, es 0.
	/// </summary>
	private int index;

	/// <summary>
	/// Es el valor del control de texto
	/// </summary>
	private Text txt_control;

	/// <summary>
	/// Al iniciar.
	/// </summary>
	void Start()
	{
		// Texto de control, que es el valor a mostrar, se pilla de su hijo "Texto"
		txt_control = transform.Find("Texto").GetComponent<Text>();
		// Gestiona el orden de los valores. Inicialmente valdrá 0
		index = 0;
	}

	/// <summary>
	/// Método para cargar los valores en el arreglo.
	/// </summary>
	/// <param name="arr_valores">Lista de strings</param>
	public void inicializarValores(string[] arr_valores)
	{
		// A null array is ignored and the previous Valores are kept.
		if(arr_valores != null)
		{
			Valores = arr_valores;
		}
	}

	/// <summary>
	/// Comprueba en el arreglo Valores si el valor nuevo es válido y lo pone
	/// </summary>
	/// <param name="valor">Valor</param>
	public void ponerValorSiEsPosible(string valor)
	{
		// Exact, case-sensitive match, and only the first match is used. With no match, index,
		// display and event are left unchanged.
		int i = 0;
		bool posicionValida = false;
		
		while(i != Valores.Length && !posicionValida)
		{
			if(Valores[i].Equals(valor))
			{
				index = i;
				ActualizarValor();
				posicionValida = true;
			}
			else
			{
				i++;
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Botón para ir atrás
	/// </summary>
	public void OnAnterior()
	{
		// No wrap-around: the first value cannot go back.
		if(index > 0)
		{
			index--;
			ActualizarValor();
		}
	}

	/// <summary>
	/// Botón para ir hacia adelante
	/// </summary>
	public void OnSiguiente()
	{
		// No wrap-around: the last value cannot go forward.
		if(index < Valores.Length - 1)
		{
			index++;
			ActualizarValor();
		}
	}

	/// <summary>
	/// Actualiza en pantalla el nuevo valor, y fuerza la comprobación de nuevo valor cambiado
	/// </summary>
	public void ActualizarValor()
	{
		// Before Start has found txt_control, neither the display nor the event is updated.
		if(txt_control != null)
		{
			// Componer Valor 1: Poner en texto el valor de control
			txt_control.text = Valores[index];
			// Componer Valor 2: Nueva instancia de NavegadorDeValoresEventArgs, de la clase Event Arguments
			NavegadorDeValoresEventArgs eventArgs = new NavegadorDeValoresEventArgs();
			eventArgs.Valor = Valores[index];
			// Activamos el evento
			OnValorHaCambiado(eventArgs);
		}
	}

	//////// Métodos para el EventArgs y de los eventos

	protected virtual void OnValorHaCambiado(NavegadorDeValoresEventArgs e)
	{
		// Without subscribers the change is only shown, with no event raised.
		if(ValorHaCambiado != null)
		{
			ValorHaCambiado(this, e);
		}
	}

	public class NavegadorDeValoresEventArgs : EventArgs
	{
		public string Valor{ get; set;}
	}
}
