using UnityEngine;
using Xunit;

// The engine is one world: the tests run one at a time, each on a fresh player.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        GameServers.Start();
        Host.Reset();
    }

    protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
