/*
 * Runs a repeating round cycle. When the game starts, a coroutine spawns two red and three blue
 * enemies around the center point and moves the player and ball into place. It then waits two
 * seconds, blows the whistle, sets every Enemy-tagged object walking and raises isGame. ResetGame
 * clears isGame, idles the tagged objects, destroys them after two seconds and starts the next
 * round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {
    int enemyCount = 8;

    public GameObject player, enemyRed, enemyBlue;
    public GameObject[] people;
    public GameObject ball;
    public Transform center;
    public AudioClip whistle;

    public bool isGame;

    void Start () {
        StartCoroutine(StartGame());
    }

    void Update () {

    }

    void SetPeople() {
        people = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < 2; i++)
        {
            // Red enemies go on the +z side of center, 3 to 8 units out and within 5 units either
            // way on x.
            GameObject enemy = Instantiate(enemyRed, new Vector3(center.position.x+Random.Range(-5f, 5f), center.position.y, center.position.z + Random.Range(3f, 8f)), transform.rotation);
            enemy.transform.LookAt(center.position);
        }
        for (int i = 0; i < 3; i++)
        {
            // Blue enemies mirror the red ones on the -z side.
            GameObject enemy = Instantiate(enemyBlue, new Vector3(center.position.x+Random.Range(-5f, 5f), center.position.y, center.position.z - Random.Range(3f, 8f)), Quaternion.LookRotation(center.position));
            enemy.transform.LookAt(center.position);
        }
        // The player lands on the red side, with a wider x spread of 8 units either way.
        player.transform.position = new Vector3(center.position.x+Random.Range(-8f, 8f), center.position.y, center.position.z + Random.Range(3f, 8f));
        player.transform.LookAt(center.position);
        // The ball is set to a fixed world position, not one relative to center.
        ball.transform.position = new Vector3(0, 96, 0);
    }

    public void ResetGame() {
        StartCoroutine(EndGame());
    }

    IEnumerator StartGame () {
        GetComponent<Score>().ResetIsGoal();

        SetPeople();
        people = GameObject.FindGameObjectsWithTag("Enemy");

        yield return new WaitForSeconds(2);

        // Queried again after the wait, so only objects tagged Enemy at the moment the whistle
        // blows are set walking.
        people = GameObject.FindGameObjectsWithTag("Enemy");
        GetComponent<AudioSource>().PlayOneShot(whistle, 0.8f);
        for (int i = 0; i < people.Length; i++)
        {
            people[i].GetComponent<Enemy>().SetWalk();
        }

        isGame = true;
    }

    IEnumerator EndGame ()
    {
        isGame = false;
        GetComponent<AudioSource>().PlayOneShot(whistle, 0.8f);
        people = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < people.Length; i++)
        {
            people[i].GetComponent<Enemy>().SetIdle();
        }

        yield return new WaitForSeconds(2);

        // The array captured before the wait is destroyed, so objects tagged Enemy later in the
        // wait are kept.
        for (int i = 0; i < people.Length; i++)
        {
            Destroy(people[i]);
        }

        // Chains straight into a new round, which makes each reset a full restart.
        StartCoroutine(StartGame());
    }

    void MixArray(GameObject[] array) {
        for (int i = 0; i < array.Length; i++)
        {
            int index = Random.Range(0, array.Length);
            var temp = array[i];
            array[i] = array[index];
            array[index] = temp;
        }
    }
}
