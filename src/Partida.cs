using UnityEngine;

/// <summary>
/// Clase, que contiene todo lo necesario para una partida
/// </summary>
public class Partida : MonoBehaviour
{
	/// <summary>
	/// Path del nivel
	/// </summary>
	public static string pathNivel = "Map1.txt";
	/// <summary>
	/// Puntuación del jugador
	/// </summary>
	public static int puntuacion;
	/// <summary>
	/// Estado de la Partida: En pausa o no
	/// </summary>
	public static bool enPausa;
	/// <summary>
	/// Arma principal que usa el jugador
	/// </summary>
	public static Arma armaPrimaria;
	/// <summary>
	/// Arma secundaria que usa el jugador
	/// </summary>
	public static Arma armaSecundaria;
	/// <summary>
	/// Bandera que indica si el jugador ha perdido o no
	/// </summary>
	public static bool perdedor;
	/// <summary>
	/// Multiplicador de daño de armas del jugador
	/// </summary>
	public static int multiplicadorDano;
	/// <summary>
	/// En caso de querer activarse el powerup de multiplicador de daño, no se generan varios en el mismo nivel
	/// </summary>
	public static bool powerupx2Generado;

	public static bool powerupAmetralladoraGenerado;
	
	// Use this for initialization
	void Start()
	{
		// Por defecto, la puntuacion del jugador al iniciar nivel es de 0
		puntuacion = 0;
		// Static fields survive scene loads, so every game start must reset them here.
		enPausa = false;
		// New weapon instances each game, so no weapon state carries over from the last game.
		armaPrimaria = new Pistola (); // Arma por defecto
		armaSecundaria = new Ametralladora ();
		perdedor = false;
		multiplicadorDano = 1; // Daño por defecto
		powerupx2Generado = false;
		powerupAmetralladoraGenerado = false;

		// Loaded after the reset so the map sees fresh state. pathNivel comes from level
		// selection.
		Mapa.CargarArchivo (pathNivel);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
