using UnityEngine;
using Xunit;

public class Smoke
{
    [Fact]
    public void Launches()
    {
        Boot.Launch();
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("Player"));
    }
}
