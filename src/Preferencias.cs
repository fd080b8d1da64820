using UnityEngine;

/// <summary>
/// Clase para gestionar preferencias que incluyen volumen de música y de fx sound
/// </summary>
public class Preferencias
{
	public static int		VolumenFX;
	public static int		VolumenMusica;
	public static string	NombreJugador;
	public static string	Dificultad;

	/// <summary>
	/// Stored in the per-user persistent folder, so values survive restarts.
	/// </summary>
	public static string	path = Application.persistentDataPath + "/preferencias.txt";

	/// <summary>
	/// Runs once, on first use of the class, so the values are loaded before any menu reads them.
	/// </summary>
	static Preferencias()
	{
		Load();
	}

	public static void Load()
	{
		string[] campos;
		// Leemos el fichero si existe o bien leemos el fichero de textAsset
		if(HandleTextFile.FileExists(path)) 
		{
			campos = HandleTextFile.ReadString(path);
		}
		else 
		{
			// Falls back to the bundled "preferencias" resource when no saved file exists yet.
			TextAsset preferenciasTextAsset = Resources.Load ("preferencias") as TextAsset;

			campos = preferenciasTextAsset.text.Split ('\n');
		}

		foreach (string linea in campos) 
		{
			// Lines need the form "Key:Value"; the value is all after the first colon. Other lines
			// and unknown keys are skipped, and missing keys keep their previous values.
			string[] subCampos = linea.Split (new char[] {':'}, 2);
			if(subCampos.Length == 2)
			{
				switch(subCampos[0])
				{
					case "VolumenFX":
					{
						int volumenFX;
						if(int.TryParse(subCampos[1], out volumenFX))
						{
							// Kept within 0 to 10, e.g. 15 becomes 10.
							Preferencias.VolumenFX = Clamp(volumenFX, 0, 10);
						}
						break;
					}
					case "VolumenMusica":
					{
						int volumenMusica;
						if(int.TryParse(subCampos[1], out volumenMusica))
						{
							Preferencias.VolumenMusica = Clamp(volumenMusica, 0, 10);
						}
						break;
					}
					case "NombreJugador":
					{
						// An empty name keeps the previous one.
						if(!string.IsNullOrEmpty(subCampos[1]))
						{
							Preferencias.NombreJugador = subCampos[1];
						}
						break;
					}
					case "Dificultad":
					{
						switch(subCampos[1])
						{
							case "Fácil":
							case "Normal":
							case "Difícil":
					            Preferencias.Dificultad = subCampos[1];
					            break;
					        default:
								// Any unknown difficulty becomes "Fácil".
								Preferencias.Dificultad = "Fácil";
					            break;
					    }
					    break;
					}
				}
			}
		}
	}

	public static void Save()
	{
		// Volumes are written as two digits, e.g. "VolumenFX:05", the same form the selectors and
		// Load use.
		string[] campos = new string[]
		{ 
			"VolumenFX:" + VolumenFX.ToString("00"), 
			"VolumenMusica:" + VolumenMusica.ToString("00"), 
			"NombreJugador:" + NombreJugador, 
			"Dificultad:" + Dificultad 
		};
		HandleTextFile.WriteString(path, campos);
	}

	/// <summary>
	/// Assumes min &lt;= max.
	/// </summary>
	public static int Clamp(int valor, int min, int max)
	{
		if(valor < min)
			return min;
		else if(valor > max)
			return max;

		return valor;
	}
}
