using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// <para>Clase para gestionar ficheros de texto</para>
/// <para>Le puedo pasar el PATH</para>
/// <para>Escribir y leer</para>
/// </summary>
public class HandleTextFile
{
	/// <summary>
	/// Método de escritura
	/// </summary>
	/// <param name="path">Proporcionar la ruta</param>
	/// <param name="strLines">Proporcionar arreglo de textos</param>
	public static void WriteString(string path, string[] strLines)
	{
		// false overwrites the file instead of appending. WriteLine ends every entry with a
		// newline.
		StreamWriter writer = new StreamWriter(path, false);
		foreach (string linea in strLines) {
			writer.WriteLine(linea);
		}
		writer.Close();
	}

	/// <summary>
	/// Método de lectura
	/// </summary>
	/// <param name="path">Proporcionar la ruta</param>
	/// <returns>Array de textos</returns>
	public static string[] ReadString(string path)
	{
		List<string> lineas = new List<string> ();
		StreamReader reader = new StreamReader(path);
		while(!reader.EndOfStream)
		{
			// ReadLine strips line endings. An empty file gives an empty array.
			lineas.Add(reader.ReadLine());
		}
		reader.Close();

		return lineas.ToArray ();
	}

	/// <summary>
	/// Comprueba si existe
	/// </summary>
	/// <param name="filename">Proporcionar la ruta</param>
	/// <returns>Verdadero o falso</returns>
	public static bool FileExists(string filename)
	{
		// File.Exists returns false for null or invalid paths instead of throwing.
		return File.Exists (filename);
	}
}
