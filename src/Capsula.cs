/*
 * A capsule map entity that logs the damage it takes and switches to an alert material once its
 * life falls to 35 or below.
 */
using UnityEngine;


public class Capsula: EntidadMapa
{
    // Start is called before the first frame update
    void Start()
    {
        vida = 100.0f;
        armadura = 0;
        indestructible = false;
        name = "capsula";
    }

    public float RecibirDano(float p_dano)
    {
        base.RecibirDano(p_dano);

        Debug.Log("Capsula: " + p_dano.ToString());

        // From 100, two 34-point hits leave 32.
        if (vida <= 35)
        {
            gameObject.transform.GetComponentInChildren<MeshRenderer> ().material = alertMaterial;
        }

        return vida;
    }

    public Material alertMaterial;

}
