using UnityEngine;
using UnityEngine.UI;

public class ContadorTiempo : MonoBehaviour
{
	public event System.EventHandler FinContador;

	public Text UITexto;

	private bool _pausa = false;

	public float Valor;
	public int ValorInicial;
	private float TiempoDesdeUltimoInicio;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Si el jugador está en pausa, poner a pausa
		if(Partida.enPausa && !_pausa)
		{
			Pausar();
		}
		// Y si ya no está en pausa y queda tiempo, reanudar
		else if(!Partida.enPausa && _pausa && (ValorInicial - Valor) > 0)
		{
			Reanudar();
		}

		if(!_pausa)
		{
			// Valor is elapsed seconds and the remaining time is ValorInicial - Valor. "00"
			// rounds, e.g. 29.6 remaining shows "30".
			Valor += Time.deltaTime;
			UITexto.text = (ValorInicial - Valor).ToString("00");
			// At or below zero, counting stops and FinContador is raised. With no subscribers only
			// the stop happens.
			if((ValorInicial - Valor) <= 0)
			{
				// Parar el contador
				Pausar();
				if(FinContador != null)
				{
					FinContador(this, System.EventArgs.Empty);
					Debug.Log("ContadorTiempo script: lanza evento FinContador");
				}
			}
		}
	}

	public void Pausar()
	{
		_pausa = true;
	}

	public void Reanudar()
	{
		if(_pausa)
		{
			_pausa = false;
			TiempoDesdeUltimoInicio = Time.time;
		}
	}

	/// <summary>
	/// Resets the elapsed time to 0. Reanudar does nothing if the countdown is already running.
	/// </summary>
	public void Iniciar(int p_ValorInicial)
	{
		ValorInicial = p_ValorInicial;

		Valor = 0;
		Reanudar();
	}
}
