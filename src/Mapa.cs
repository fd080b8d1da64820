/*
 * Loads a level text file from Resources and creates its boxes, capsules and enemy generators
 * through ManejadorDeEscena3D. Each non-empty line that does not start with '#' is split on
 * comma-plus-space. The first field names an EEntidadesMapa value. The rest give the position and
 * Y rotation and, for generators, the population, generation count and reload time. A malformed
 * number falls back to a default instead of rejecting the line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Experimental.XR.Interaction;


public class Mapa
{
    private static List<EntidadMapa> _entidades;


    static Mapa()
    {
        _entidades = new List<EntidadMapa>();
    }

    public Mapa()
    {

    }

    public static List<EntidadMapa> CargarArchivo(string p_NombreArchivo) {
        Debug.Log("Cargando mapa: " + p_NombreArchivo);

        // The returned list is shared static state. It is cleared here, and this method adds
        // nothing to it.
        _entidades.Clear();

        TextAsset t= Resources.Load("ARS_GameLevels/" + p_NombreArchivo) as TextAsset;

        // Splitting on '\n' leaves a trailing '\r' on lines from CRLF files; the Trim calls on the
        // name and on every number remove it.
        string[] entidades = t.text.Split ('\n');

        Debug.Log("Núm. de líneas: " + entidades.Length);

        foreach (string entidad in entidades)
        {
            if (entidad.Length > 0 && entidad[0] != '#') {
                // The separator is exactly ", ", so a line written as "1,2" without spaces has too
                // few fields and is skipped.
                string[] entidadesSplit = entidad.Split(new string[] {", "}, System.StringSplitOptions.None);

                if (entidadesSplit.Length >= 5) {
                    try {
                        // An unknown entity name makes Enum.Parse throw; the catch logs the name
                        // and moves on to the next line.
                        EEntidadesMapa entidadMapa = (EEntidadesMapa)Enum.Parse(typeof(EEntidadesMapa), entidadesSplit[0].Trim());

                        Debug.Log("entidad correcta: " + entidadMapa);

                        switch (entidadMapa) {
                            case EEntidadesMapa.CAJA:
                                // A line such as "CAJA, 0.1, 0, -0.2, 90" places a box at (0.1,
                                // 0.05, -0.2) turned 90°. Any other field count is ignored without
                                // a log.
                                if (entidadesSplit.Length == 5) {
                                    float x = parseOrDefault(entidadesSplit[1], 0.0f);
                                    float y = parseOrDefault(entidadesSplit[2], 0.0f);
                                    float z = parseOrDefault(entidadesSplit[3], 0.0f);
                                    float rot = parseOrDefault(entidadesSplit[4], 0.0f);

                                    y += 0.05f;
                                    ManejadorDeEscena3D.CrearCaja(new Vector3(x, y, z), rot);
                                }
                                break;

                            case EEntidadesMapa.CAPSULA:
                                if (entidadesSplit.Length == 5) {
                                    float x = parseOrDefault(entidadesSplit[1], 0.0f);
                                    float y = parseOrDefault(entidadesSplit[2], 0.0f);
                                    float z = parseOrDefault(entidadesSplit[3], 0.0f);
                                    float rot = parseOrDefault(entidadesSplit[4], 0.0f);

                                    ManejadorDeEscena3D.CrearCapsula(new Vector3(x, y, z), rot);
                                }
                                break;

                            case EEntidadesMapa.PUNTO_REGENERACION_ENEMIGOS:
                                // Generators need exactly eight fields. If population, generations
                                // or reload time cannot be parsed, they default to 1, 1 and 1.0 s.
                                if (entidadesSplit.Length == 8) {
                                    float x = parseOrDefault(entidadesSplit[1], 0.0f);
                                    float y = parseOrDefault(entidadesSplit[2], 0.0f);
                                    float z = parseOrDefault(entidadesSplit[3], 0.0f);
                                    float rot = parseOrDefault(entidadesSplit[4], 0.0f);

                                    int pobMax = parseOrDefault(entidadesSplit[5], 1);
                                    int genMax = parseOrDefault(entidadesSplit[6], 1);
                                    float recarga = parseOrDefault(entidadesSplit[7], 1.0f);

                                    ManejadorDeEscena3D.CrearGeneradorDeEnemigos(new Vector3(x, y, z), rot, pobMax, genMax, recarga);
                                }
                                break;
                        }
                    }
                    catch(Exception ex) {
                        Debug.Log("entidad incorrecta: " + entidadesSplit[0]);
                    }
                }
            }
        }

        return _entidades;
    }

    /// <summary>
    /// Returns the default for text that is not a number, so "abc" gives 0 for a coordinate.
    /// </summary>
    private static float parseOrDefault(string p_StringValue, float p_DefaultValue) {
        float resultado;
        // Level files write decimals with a dot, whatever the device locale.
        if (float.TryParse(p_StringValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out resultado)) {
            return resultado;
        }

        return p_DefaultValue;
    }

    private static int parseOrDefault(string p_StringValue, int p_DefaultValue) {
        int resultado;
        // Integers are read with the device's current culture, unlike floats.
        if (int.TryParse(p_StringValue.Trim(), out resultado)) {
            return resultado;
        }

        return p_DefaultValue;
    }
}
