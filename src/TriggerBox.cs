/*
 * Resolves a punch thrown in a given direction. A sphere of radius 1 is cast 0.1 units along the
 * direction, and each hit with a Rigidbody outside this object's own hierarchy is hit. An enemy
 * hitbox or the player is notified, the body is knocked back and spun, and at most one punch sound
 * plays per call.
 */
using UnityEngine;

public class TriggerBox : MonoBehaviour
{
    public AudioClip[] punches;
    bool isPunch;

    void Start ()
	{

	}

	void Update ()
	{

	}

    public void EnemyDamage(Vector3 direction) {
        RaycastHit[] colliders = Physics.SphereCastAll(transform.position, 1f, direction, 0.1f);
        for(int i = 0; i < colliders.Length; i++)
        {
            // Comparing roots keeps the puncher from hitting colliders in its own hierarchy.
            if (colliders[i].collider.GetComponent<Rigidbody>() != null && colliders[i].collider.transform.root != gameObject.transform.root)
            {
                if (colliders[i].collider.tag == "HitBox" && colliders[i].collider.transform.root.GetComponent<Enemy>())
                {
                    colliders[i].collider.transform.root.GetComponent<Enemy>().HitMe(0);
                }
                if (colliders[i].collider.tag == "Player")
                {
                    colliders[i].collider.GetComponent<Player>().HitMe(0);
                }

                // The direction is tilted down by 0.5 before scaling, so (1,0,0) gives an impulse
                // of (40,-20,0).
                colliders[i].collider.GetComponent<Rigidbody>().AddForce(new Vector3(direction.x, direction.y - 0.5f, direction.z) * 40, ForceMode.Impulse);
                colliders[i].collider.GetComponent<Rigidbody>().AddTorque(5, 4, 3, ForceMode.Impulse);

                // When several bodies are hit in one call, the sound still plays only once.
                if (!isPunch) {
                    isPunch = true;
                    GetComponent<AudioSource>().PlayOneShot(punches[Random.Range(0, punches.Length)], 2.5f);
                }

            }
        }
        isPunch = false;
    }
}
