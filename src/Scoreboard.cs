using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>Clase para gestionar la lista de nombres con puntuaciones como los mejores scoreboards</para>
/// </summary>
public class Scoreboard
{
	public class EntradaScoreboard
	{
		public string nombre;
		public int valor;

		public EntradaScoreboard(string p_Nombre, int p_Valor)
		{
			nombre = PrepararNombre(p_Nombre);
			valor = p_Valor;
		}

		private string PrepararNombre(string p_Nombre)
		{
			// Surrounding spaces are trimmed, and a blank name becomes "Jugador".
			string result = p_Nombre?.Trim();
			if(!string.IsNullOrEmpty(result))
			{
				return result;
			}
			else
			{
				return "Jugador";
			}
		}

		public override string ToString()
		{
			// "nombre:valor" is the line format that Cargar reads back.
			return nombre + ":" + valor;
		}
	}

	private System.Collections.Generic.List<EntradaScoreboard> puntuaciones;

	private static Scoreboard singleton;

	private string path = Application.persistentDataPath + "/scoreboard.txt";

	private Scoreboard()
	{
		puntuaciones = new List<EntradaScoreboard>();
		Cargar();
	}

	/// <summary>
	/// The first call loads from disk. Later calls share the same list, so records added in play
	/// show up on the scoreboard screen.
	/// </summary>
	public static Scoreboard getInstance()
	{
		if(singleton == null)
		{
			singleton = new Scoreboard();
		}
		
		return singleton;
	}

	/// <summary>
	/// Esta función carga el fichero y la lista de puntuaciones y prepara a ser ordenada inmediatamente.
	/// </summary>
	private void Cargar()
	{
		string[] nombresYPuntuaciones;
		
		// Leemos el fichero si existe o bien leemos el fichero de textAsset
		if(HandleTextFile.FileExists(path)) 
		{
			nombresYPuntuaciones = HandleTextFile.ReadString(path);
		}
		else 
		{
			TextAsset scoreboardTextAsset = Resources.Load("scoreboard") as TextAsset;
			
			// Falls back to the bundled "scoreboard" resource when no saved file exists.
			nombresYPuntuaciones = scoreboardTextAsset.text.Split('\n');
		}
		
		foreach (string entrada in nombresYPuntuaciones) 
		{
			string[] nombreYPuntuacion = entrada.Split(':');
			int ultimo = nombreYPuntuacion.Length - 1;
			int puntuacion;
			// Lines need an integer score after their last colon; the name may hold colons too.
			// Anything else is skipped.
			if(ultimo >= 1 && int.TryParse(nombreYPuntuacion[ultimo], out puntuacion))
			{
				puntuaciones.Add(new EntradaScoreboard(string.Join(":", nombreYPuntuacion, 0, ultimo), puntuacion));
			}
		}

		// Descending order, e.g. 500, 300, 100. List.Sort is unstable, so equal scores may swap
		// places.
		puntuaciones.Sort(delegate(EntradaScoreboard x, EntradaScoreboard y) 
		                  { return -1 * x.valor.CompareTo(y.valor); });
	}

	/// <summary>
	/// Recoge la lista de puntuaciones.
	/// </summary>
	/// <returns></returns>
	public List<EntradaScoreboard> getPuntuaciones()
	{
		// Returns the live list rather than a copy.
		return puntuaciones;
	}

	/// <summary>
	/// Este método se ejecuta para verificar si se clasifica en la lista de máximas puntuaciones.
	/// </summary>
	/// <param name="p_Puntuacion"></param>
	/// <returns></returns>
	public int VerificarNuevoRecord(int p_Puntuacion)
	{
		// Returns the 1-based position reached, or 0 if the score was not placed.
		int posicion = 0;
		
		if(puntuaciones != null)
		{
			string miNombre = Preferencias.NombreJugador;
			if(puntuaciones.Count > 0)
			{
				// Recorre la lista y en caso de que la puntuación sea superior, la añade en esa posición.
				// Esto podría crear una lista más larga de lo que se vería en el scoreboard controller.
				// Pero da igual. Te invita a jugar más.
				int indicePuntuacion = 0;
				
				bool registrado = false;
				while (indicePuntuacion < puntuaciones.Count && !registrado) 
				{
					// Strictly greater, so a tie goes after existing entries. For 500 and 300, a
					// score of 400 goes in at index 1 and returns 2. A score not above any entry
					// is not added.
					if (p_Puntuacion > puntuaciones [indicePuntuacion].valor) 
					{
						// Inserta la puntuación en la posición correspondiente
						puntuaciones.Insert (indicePuntuacion, new EntradaScoreboard (miNombre, p_Puntuacion));
						registrado = true;
						posicion = indicePuntuacion + 1;
					} 
					else 
					{
						indicePuntuacion++;
					}
				}
			}
			else
			{
				// La lista está vacía, así que añadimos la puntuación en la primera posición.
				puntuaciones.Add(new EntradaScoreboard(miNombre, p_Puntuacion));
				posicion = 1;
			}
			
			// Writes only when something was inserted.
			if(posicion != 0)
			{
				// Guardamos la nueva lista y no debería perder el orden
				Save();
			}

			return posicion;
		}
		else
		{
			Debug.Log("Scoreboard.VerificarNuevoRecord(" + p_Puntuacion + "): puntuaciones = null");
			return 0;
		}
	}

	public void Save()
	{
		// An empty list writes nothing, leaving any existing file as it is.
		if(puntuaciones.Count > 0)
		{
			List<string> lines = new List<string>();
			for(int i = 0; i < puntuaciones.Count && i < 5; i++) 
			{
				lines.Add(puntuaciones[i].ToString());
			}

			HandleTextFile.WriteString(path, lines.ToArray());
		}
	}
}
