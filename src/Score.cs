/*
 * Holds an isGoal flag that ResetIsGoal clears back to false.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    public bool isGoal;

    public void ResetIsGoal() {
        isGoal = false;
    }
}
