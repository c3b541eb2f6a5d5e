/*
 * Counts how many times HitMe is called, in hits.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public int hits;

    public void HitMe(int damage) {
        hits++;
    }
}
