using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void PlayLoadsTheGameWhereHoldingDMovesThePlayerRight()
    {
        Load(0);
        Do("click Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        var player = GameManager.instance.Player;
        Do("D 20");
        Assert.True(player.position.x > 1.5f);
        Assert.Equal(0, player.position.y, 3);
    }
}
