/// <summary>
/// Tipos de entidad que puede tener una línea de un mapa.
/// </summary>
public enum EEntidadesMapa
{
    CAJA,
    CAPSULA,
    PUNTO_REGENERACION_ENEMIGOS
}
