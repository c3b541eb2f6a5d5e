/*
 * Each test builds a fresh scene with Example.Build, advances it with Example.Run, then checks the
 * spawner, the tagged enemies and the player for round timing, enemy placement and walking, and
 * what a punch does.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    static GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("Enemy");
    static bool Walks(GameObject e) => e.GetComponent<Enemy>().isWalk;

    [Fact]
    public void RoundStart()
    {
        var spawner = Example.Build();
        spawner.GetComponent<Score>().isGoal = true;
        Example.Run(1);
        Assert.False(spawner.isGame || spawner.GetComponent<Score>().isGoal);
        var z = Enemies().Select(e => e.transform.position.z);
        // Two enemies must have z from 3 to 8 and three must have z from -8 to -3.
        Assert.Equal((2, 3), (z.Count(z => z >= 3 && z <= 8), z.Count(z => z >= -8 && z <= -3)));
        var start = Enemies().Select(e => e.transform.position.magnitude).ToList();

        Example.Run(1.5f);
        Assert.True(spawner.isGame);
        Assert.Single(spawner.GetComponent<AudioSource>().played);
        // Zip pairs enemies with their start distances by scene order, so each enemy must walk and
        // end more than 0.5 closer to the origin.
        Assert.All(Enemies().Zip(start), p => Assert.True(Walks(p.First) && p.First.transform.position.magnitude < p.Second - 0.5f));
    }

    [Fact]
    public void RoundReset()
    {
        var spawner = Example.Build();
        Example.Run(2.5f);
        var old = Enemies();
        spawner.ResetGame();
        Assert.False(spawner.isGame || old.Any(Walks));

        Example.Run(2.5f);
        // All five enemies are new, so none of the old ones remain in the scene.
        Assert.Equal((5, 5), (Enemies().Length, Enemies().Except(old).Count()));
        Assert.False(spawner.isGame);
        Example.Run(2);
        Assert.True(spawner.isGame);
    }

    [Fact]
    public void Punch()
    {
        var player = Example.Build().player;
        Example.Run(2.5f);
        var at = player.transform.position = default;
        var hit = Enemies().Take(2).ToList();
        hit.ForEach(e => e.transform.position = at);
        var fist = player.children[0].GetComponent<TriggerBox>();
        fist.EnemyDamage(new Vector3(1, 0, 0));
        var body = hit[0].children[0].GetComponent<Rigidbody>();
        Assert.Equal((new Vector3(40, -20, 0), new Vector3(5, 4, 3)), (body.velocity, body.angularVelocity));
        Assert.False(hit.Any(Walks));
        Assert.Single(fist.GetComponent<AudioSource>().played);
        Assert.Equal((0, default), (player.GetComponent<Player>().hits, player.GetComponent<Rigidbody>().velocity));

        // The copy has no parent, so its transform.root is itself instead of the player; this hit
        // must still reach the player once.
        Object.Instantiate(fist.gameObject, at, default).GetComponent<TriggerBox>().EnemyDamage(new Vector3(1, 0, 0));
        Assert.Equal(1, player.GetComponent<Player>().hits);
    }
}
