using System;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its scene in code on an emptied engine running one fixed step a frame.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Application.targetFrameRate = 50;
    }

    protected static GameObject Spawn(string name, float x = 0, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    protected static Transform Point(float x, Transform parent = null) => Spawn("point", x, parent).transform;

    /// <summary>Steps frames until the condition holds, for at most that many seconds.</summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 50 && !condition(); frame++)
        {
            Engine.Step();
        }
        return condition();
    }
}
