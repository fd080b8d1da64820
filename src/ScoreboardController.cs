using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ScoreboardController : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		List<Scoreboard.EntradaScoreboard> lista = Scoreboard.getInstance().getPuntuaciones();
		// Shows at most five entries, fewer if the list is shorter. Objects "score1" to "score5"
		// must exist.
		for(int i = 0; i <= 4 && i < lista.Count; i++)
		{
			GameObject player = GameObject.Find("score"+ (i + 1));
			Text[] textos = player.GetComponentsInChildren<Text>();
			// Relies on child Text order: index 1 is the name and index 2 the score.
			textos[1].text = lista[i].nombre;
			// With a comma group separator, 1234567 becomes "1.234.567".
			textos[2].text = lista[i].valor.ToString("#,0").Replace(',','.');
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Al pulsar el botón de Volver
	/// </summary>
	public void OnVolver()
	{
		SceneManager.LoadScene("MenuPrincipal");
	}
}
