/*
 * An enemy that walks on the NavMesh toward a target point, takes damage through EntidadMapa, and
 * explodes when destroyed or on touching a capsule. ManejadorDeEscena3D.CrearEnemigo or setTarget
 * writes its target, and Update pushes it to the agent each frame. The speed presets and pausing
 * act directly on the agent.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class Enemigo : EntidadMapa{
    public ParticleSystem particulasImpacto;
    public ParticleSystem particulasExplosion;
    public NavMeshAgent navagent;
    public Vector3 target;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Update(){
        // Runs the base check, which destroys the enemy once its life reaches zero and it is not
        // indestructible.
        base.Update();

        // A target with a NaN or infinite component is never handed to the agent. The destination
        // is rewritten only when it differs, so the path is not recomputed every frame.
        if (navagent != null && isValidVector3(target)){
            if (navagent.destination.Equals(target) == false) {
                navagent.destination = target;
            }
        }
    }

    private bool isValidVector3(Vector3 p_vector) {
        return (isValidValue(p_vector.x) && isValidValue(p_vector.y) && isValidValue(p_vector.z));
    }

    private bool isValidValue(float p_value) {
        if (float.IsInfinity(p_value) == true ||
            float.IsNegativeInfinity(p_value) == true ||
            float.IsPositiveInfinity(p_value) == true ||
            float.IsNaN(p_value) == true)
        {
            return false;
        }

        return true;
    }

    public float RecibirDano(float p_dano) {
        float resultado = base.RecibirDano(p_dano);

        Debug.Log("Enemigo: " + p_dano.ToString());
        return resultado;
    }

    /// <summary>
    /// The agent is looked up lazily so this can be called before any inspector assignment; the
    /// point keeps the enemy's own height, so only x and z steer. It becomes the target that Update
    /// steers to.
    /// </summary>
    public void setTarget(Vector3 p_Punto) {
        if (navagent == null) {
            navagent = GetComponent<NavMeshAgent>();
        }

        target = new Vector3(p_Punto.x, transform.position.y, p_Punto.z);
        if (navagent != null){
            navagent.destination = target;
            navagent.updatePosition = true;
            navagent.updateRotation = true;
            navagent.isStopped = false;
        }
    }


    /// <summary>
    /// Values of zero or below, and calls made before an agent exists, are ignored and leave the
    /// prefab's values.
    /// </summary>
    public void setVelocidad(float p_Velocidad) {
        if (p_Velocidad > 0 && navagent != null) {
            navagent.speed = p_Velocidad;
        }
    }

    public void setAceleracion(float p_Aceleracion) {
        if (p_Aceleracion > 0 && navagent != null) {
            navagent.acceleration = p_Aceleracion;
        }
    }

    /// <summary>
    /// The three presets raise speed and acceleration together, from 0.05 and 6.0 up to 0.07 and
    /// 9.0.
    /// </summary>
    public void setNivelFacil() {
        setVelocidad(0.05f);
        setAceleracion(6.0f);
    }

    public void setNivelNormal() {
        setVelocidad(0.06f);
        setAceleracion(7.5f);
    }

    public void setNivelDificil() {
        setVelocidad(0.07f);
        setAceleracion(9.0f);
    }


    public void enPausa(bool p_EstadoPausa) {
        if (navagent != null){
            if (p_EstadoPausa) {
                // detenerse
                navagent.isStopped = true;
            }
            else {
                // reanudar
                navagent.isStopped = false;
            }
        }
    }

    public override void Destruir(){
        // The explosion is parented to the enemy's parent rather than to the enemy, so it keeps
        // playing after the enemy object is destroyed below.
        ParticleSystem particulasExplosionTmp = Instantiate(particulasExplosion, transform.parent);
        particulasExplosionTmp.transform.position = transform.position;
        particulasExplosionTmp.Play();

        ManejadorDeSonido.ReproducirFxExplosion();

        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision collision) {
        GameObject gameObject = collision.gameObject;
        // Reaching a capsule takes 10 life from it, and then the enemy destroys itself.
        if (gameObject.tag.Equals("Capsula")) {
             Capsula capsula = gameObject.GetComponent<Capsula>();

             capsula.RecibirDano(10);

            Destruir();
         }
    }
}
