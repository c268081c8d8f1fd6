/*
 * A Block that spawns its prefab 2 units above itself when planted. In the Game state it spawns
 * again generateTime seconds after the last copy is gone, and it destroys the copy when disabled.
 */
using UnityEngine;

public class GeneratorBlock : Block
{
    public float generateTime = 10f;
    public GameObject prefab;

    float timer;
    UnityEngine.Object obj;

    public override void Plant()
    {
        base.Plant();
        Generate();
    }

    void Generate()
    {
        obj = Instantiate(prefab, transform.position + new Vector3(0, 2, 0), transform.rotation);
        timer = 0f;
    }

    void FixedUpdate()
    {
        if (CrossScene.Instance().state != CrossScene.State.Game)
            return;

        // While the spawned object exists the timer is frozen, so counting starts only after it is
        // destroyed.
        if (obj)
            return;

        // The check runs before the increment: with generateTime 10, the respawn comes on the
        // first step after just over 10 seconds without an object.
        if (timer > generateTime)
            Generate();

        timer += Time.fixedDeltaTime;
    }

    void OnDisable()
    {
        if (obj)
            Destroy(obj);
    }
}
