using UnityEngine;
using Xunit;

// Tests share the engine's static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scenes
{
    /// <summary>A fresh scene with nothing saved, as on a first start.</summary>
    public static GameScene New()
    {
        PlayerPrefs.DeleteAll();
        Application.openedURL = null;
        Application.platform = RuntimePlatform.LinuxPlayer;
        return new GameScene();
    }

    /// <summary>Stops the balls and puts them where the test needs them.</summary>
    public static void PlaceBalls(GameScene scene, params Vector3[] places)
    {
        for (int i = 0; i < places.Length; i++)
        {
            scene.game.board._balls[i].StopMove();
            scene.game.board._balls[i].transform.localPosition = places[i];
        }
    }
}
