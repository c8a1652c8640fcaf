using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingSpendsCoinsAddsTheSupplyAndSaves()
    {
        Load("shop");
        Click("BuyRocket");
        Engine.Run(0.1f);
        Assert.Equal("Coins : 4000", TextOf("Coins"));
        Assert.Equal("Rocket : 9", TextOf("Rocket"));
        Assert.Equal("Congratulations! +6 Rocket.", TextOf("Text"));
        Assert.Equal(9, PlayerPrefs.GetInt("rocket", 0));
    }
}
