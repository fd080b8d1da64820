/*
 * Base map entity holding life and armour. It destroys itself on the first frame its life is zero,
 * unless it is marked indestructible.
 */
using UnityEngine;

public class EntidadMapa : MonoBehaviour
{
    public string nombre;
    public float vida;
    public float armadura;
    public bool indestructible;

    // Start is called before the first frame update
    void Start()
    {
        vida = 0;
        armadura = 0;
        indestructible = true;
        nombre = "entidad";
    }

    public float RecibirDano(float p_dano) {
        // Life stays between 0 and 100. For example 20 - 34 gives 0, and negative damage heals up
        // to 100.
        vida = Mathf.Clamp(vida - p_dano, 0, 100);

        return vida;
    }

    public void Update() {
        if (vida <= 0 && indestructible == false)
        {
            Destruir();
        }
    }

    public virtual void Destruir() {
         DestroyImmediate(gameObject);
    }
}
