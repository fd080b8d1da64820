using UnityEngine;
using UnityEngine.UI;

public class ContadorPuntuacion : MonoBehaviour
{
	private Text texto;

	// Use this for initialization
	void Start ()
	{
		texto = GetComponent<Text>();
	}

	// Update is called once per frame
	void Update ()
	{
		// D10 pads to ten digits, e.g. 1234 shows "0000001234". The text is refreshed every frame.
		texto.text = Partida.puntuacion.ToString("D10");
	}
}
