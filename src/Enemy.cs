/*
 * Moves its object along transform.forward at speed units per second while isWalk is set; SetIdle
 * or any HitMe stops it.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public float speed = 2f;
    public bool isWalk;

    void Update () {
        if (isWalk)
        {
            transform.position += transform.forward * speed * Time.deltaTime;
        }
    }

    public void SetWalk() {
        isWalk = true;
    }

    public void SetIdle() {
        isWalk = false;
    }

    public void HitMe(int damage) {
        isWalk = false;
    }
}
