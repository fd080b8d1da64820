/*
 * Drives a weapon display: SetImagen shows the sprite matching a weapon kind, and SetValor writes
 * text to the label; each does nothing if its target is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmaYMunicion : MonoBehaviour
{
	public enum EIcono
	{
		pistola,
		ametralladora,
		granada
	}

	public Image imagen;
	public Text txtValor;
	public Sprite[] iconos;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetImagen(EIcono icono)
	{
		if(imagen != null)
		{
			switch(icono)
			{
			case EIcono.pistola:
				// iconos must hold at least three sprites, in the same order as EIcono's members.
				imagen.sprite = iconos[0];
				break;
			case EIcono.ametralladora:
				imagen.sprite = iconos[1];
				break;
			case EIcono.granada:
				imagen.sprite = iconos[2];
				break;
			}
		}
	}

	public void SetValor(string valor)
	{
		if(txtValor != null)
		{
			txtValor.text = valor;
		}
	}
}
