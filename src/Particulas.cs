using UnityEngine;

public class Particulas : MonoBehaviour {
    ParticleSystem part;

	// Use this for initialization
	void Start () {
        part = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Without a ParticleSystem on this object, the object is never removed.
		if(part != null)
        {
            if(!part.IsAlive())
            {
                DestroyImmediate(gameObject);
            }
        }
	}
}
