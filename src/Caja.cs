using UnityEngine;

/// <summary>
/// Map entity with 100 life that is destroyed when life reaches zero.
/// </summary>
public class Caja: EntidadMapa {
    // Start is called before the first frame update
    void Start()
    {
        vida = 100.0f;
        armadura = 0;
        indestructible = false;
        name = "caja";
    }
}
