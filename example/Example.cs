// The start: does the engine's part, laying out the scene and playing its frames.
using System.Linq;
using UnityEngine;

public static class Example
{
    public static Spawner Build()
    {
        // Scene state is static, so clearing it first keeps objects, started scripts and pending
        // coroutines from an earlier build out of this one.
        Scene.Clear();
        var spawner = new Spawner { whistle = new AudioClip(), center = new GameObject().transform, ball = new GameObject() };
        // The spawner shares its object with Score and an AudioSource, which the tests reach
        // through spawner.GetComponent.
        new GameObject(null, null, spawner, new Score(), new AudioSource());
        var player = spawner.player = new GameObject("Player", null, new Player(), new Collider(), new Rigidbody());
        // The TriggerBox sits on the player's first child, reached in tests as player.children[0].
        new GameObject(null, player, new TriggerBox { punches = new[] { new AudioClip() } }, new AudioSource());
        var enemy = spawner.enemyRed = spawner.enemyBlue = new GameObject("Enemy", null, new Enemy());
        new GameObject("HitBox", enemy, new Collider(), new Rigidbody());
        // Removing the template from the scene keeps it out of tag searches while it can still be
        // copied.
        Object.Destroy(enemy);
        return spawner;
    }

    public static void Run(float seconds)
    {
        // One 0.1-second step per tenth of a second, so Run(2.5f) makes 25 steps.
        for (int i = 0; i < seconds * 10; i++)
        {
            Scene.Step(0.1f);
        }
    }

    public static void Main()
    {
        var spawner = Build();
        for (int i = 0; i < 3; i++)
        {
            Run(1);
            var people = GameObject.FindGameObjectsWithTag("Enemy");
            System.Console.WriteLine($"isGame {spawner.isGame}, {people.Length} enemies, {people.Count(p => p.GetComponent<Enemy>().isWalk)} walking");
        }
    }
}
