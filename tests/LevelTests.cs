using System;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void CreationBallsDropsOneBallASecondAtTheSpawner()
    {
        var prefab = Ball();
        prefab.SetActive(false);
        var spawner = new GameObject("Spawner").AddComponent<CreationBalls>();
        spawner.ball = prefab;
        spawner.transform.position = new Vector3(2f, 4f, 0f);
        Frames(45);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
        Frames(10);
        var ball = Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
        Assert.Equal(new Vector3(2f, 4f, 0f), ball.transform.position);
        Assert.NotNull(ball.GetComponent<BallController>());
        Frames(50);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ball").Length);
    }
}
