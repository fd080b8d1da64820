using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two debug text panels. The static helpers write to the last instance whose Start has run.
/// </summary>
public class PanelDebug : MonoBehaviour
{
	public Text textoIzquierda;
	public Text textoDerecha;

	private static PanelDebug instance;

	// Use this for initialization
	void Start ()
	{
		// Static calls made before any Start runs, or after its scene is gone, are ignored.
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void addTextoIzquierda(string p_Texto)
	{
		// Null or empty text is ignored, so no blank lines are added. Each addition starts on a
		// new line.
		if(!string.IsNullOrEmpty(p_Texto))
		{
			textoIzquierda.text += '\n' + p_Texto;
		}
	}

	public void addTextoDerecha(string p_Texto)
	{
		if(!string.IsNullOrEmpty(p_Texto))
		{
			textoDerecha.text += '\n' + p_Texto;
		}
	}

	/// <summary>
	/// Empty text is ignored, so an empty string cannot clear the panel.
	/// </summary>
	public void substituirTextoIzquierda(string p_Texto)
	{
		if(!string.IsNullOrEmpty(p_Texto))
		{
			textoIzquierda.text = p_Texto;
		}
	}

	public void substituirTextoDerecha(string p_Texto)
	{
		if(!string.IsNullOrEmpty(p_Texto))
		{
			textoDerecha.text = p_Texto;
		}
	}

	public static void staticAddTextoIzquierda(string p_Texto)
	{
		if(instance != null && !string.IsNullOrEmpty(p_Texto))
		{
			instance.textoIzquierda.text += '\n' + p_Texto;
		}
	}

	public static void staticAddTextoDerecha(string p_Texto)
	{
		if(instance != null && !string.IsNullOrEmpty(p_Texto))
		{
			instance.textoDerecha.text += '\n' + p_Texto;
		}
	}
}
