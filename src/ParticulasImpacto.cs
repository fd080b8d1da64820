using UnityEngine;

public class ParticulasImpacto : MonoBehaviour {
    ParticleSystem part;
    // Use this for initialization
    void Start () {
        part = GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
		if(part !=null)
        {
            // IsAlive counts child systems too; looping effects never finish, so persist.
            if(!part.IsAlive())
            {
                DestroyImmediate(gameObject);
            }
        }
	}
}
