/*
 * Exercises the level select, shop and coin store screens as a player would. Preferences are set
 * before Load so that the built scene reads them. Click presses a named button, and Engine.Run
 * advances game time so that delayed scene changes and purchase answers take effect. Results are
 * read back from shown texts, Application.loadedLevelName and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class LevelSelectTests : GameTest
{
    [Fact]
    public void AnUnlockedLevelIsSavedAndOpensTheShop()
    {
        // Three levels are passed. Button 2 is expected to show "3", so button n stands for level
        // n + 1, and Button 3 (level 4) is the first locked one.
        PlayerPrefs.SetInt("levelPass", 3);
        Load("level");
        Assert.Equal("3", GameObject.Find("Button 2").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text);
        Click("Button 2");
        // The shop must be loaded within 0.6 s of game time after the click, and the chosen level,
        // 3, is saved under "level".
        Engine.Run(0.6f);
        Assert.Equal("shop", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("level", 0));
    }

    [Fact]
    public void ALockedLevelShowsItsLockAndDoesNothing()
    {
        PlayerPrefs.SetInt("levelPass", 3);
        Load("level");
        Transform locked = GameObject.Find("Button 3").transform;
        Assert.True(locked.FindChild("Lock").gameObject.activeSelf);
        Assert.False(locked.FindChild("Text").gameObject.activeSelf);
        Click("Button 3");
        // A whole second passes and the scene stays put; "level" keeps its default 0 because
        // nothing was saved.
        Engine.Run(1);
        Assert.Equal("level", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("level", 0));
        Click("Back");
        Engine.Run(0.6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingSpendsCoinsAddsTheSupplyAndSaves()
    {
        Load("shop");
        // With no saved values the shop shows 10000 coins and 3 rockets. One rocket pack costs
        // 6000 and adds 6, so 10000 - 6000 = 4000 coins and 3 + 6 = 9 rockets.
        Assert.Equal("Coins : 10000", TextOf("Coins"));
        Assert.Equal("Rocket : 3", TextOf("Rocket"));
        Click("BuyRocket");
        Engine.Run(0.1f);
        Assert.Equal("Coins : 4000", TextOf("Coins"));
        Assert.Equal("Rocket : 9", TextOf("Rocket"));
        Assert.Equal("Congratulations! +6 Rocket.", TextOf("Text"));
        Assert.Equal(9, PlayerPrefs.GetInt("rocket", 0));
        Click("Play");
        Engine.Run(0.6f);
        Assert.Equal("scene", Application.loadedLevelName);
    }

    [Fact]
    public void TooFewCoinsSpendNothing()
    {
        // 7999 coins are short of the missile price, so the coin text and the default 3 missiles
        // both stay unchanged.
        PlayerPrefs.SetInt("coins", 7999);
        Load("shop");
        Click("BuyMissile");
        Engine.Run(0.1f);
        Assert.Equal("You have not enough coins", TextOf("Text"));
        Assert.Equal("Coins : 7999", TextOf("Coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("missile", 0));
        Click("Back");
        Engine.Run(0.6f);
        // Back from the shop returns to level select, not to the main menu.
        Assert.Equal("level", Application.loadedLevelName);
    }

    [Fact]
    public void TheBulletPackGivesWhatItsToastPromises()
    {
        Load("shop");
        Click("BuyBullet");
        Engine.Run(0.1f);
        // The pack adds 150 to the default 1000 bullets, giving 1150, as its toast says.
        Assert.Equal("Congratulations! +150 bullet for machine gun.", TextOf("Text"));
        Assert.Equal("Bullet : 1150", TextOf("Bullet"));
    }

    [Fact]
    public void ASavedHealthOfZeroComesBackAsOneHundred()
    {
        // A saved health of zero is shown as 100, and the saved level number is shown in the Level
        // text.
        PlayerPrefs.SetInt("hp", 0);
        PlayerPrefs.SetInt("level", 4);
        Load("shop");
        Assert.Equal("Health : 100", TextOf("Health"));
        Assert.Equal("Level 4", TextOf("Level"));
    }
}

public class BuyCoinsTests : GameTest
{
    [Fact]
    public void TheStoreAnswersUnpaid()
    {
        Load("shop");
        Click("BuyCoins");
        Engine.Run(0.1f);
        // Without StandInPays the store answers unpaid. The toast must match exactly, spelling
        // included, and the coins stay at 10000.
        Assert.Equal("IAP falied !", TextOf("Text"));
        Assert.Equal("Coins : 10000", TextOf("Coins"));
    }

    [Fact]
    public void APaidPurchaseAddsAndSavesCoins()
    {
        Load("shop");
        // StandInPays is static and shared by every test, so it is reset in finally even if Click
        // throws. The paid answer must therefore arrive during Click itself, because the flag is
        // already off when Engine.Run starts.
        UnityPurchasing.StandInPays(true);
        try
        {
            Click("BuyCoins");
        }
        finally
        {
            UnityPurchasing.StandInPays(false);
        }
        Engine.Run(0.1f);
        Assert.Equal("+10000 coins !", TextOf("Text"));
        // The default 10000 plus the 10000 bought gives 20000 saved.
        Assert.Equal(20000, PlayerPrefs.GetInt("coins", 0));
    }
}
