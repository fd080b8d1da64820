using UnityEngine;

/// <summary>
/// Entity with no behaviour of its own.
/// </summary>
public class PowerUp : EntidadMapa
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
