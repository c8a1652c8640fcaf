/*
 * Runs a shop screen. Start reads the item counters from PlayerPrefs, finds the Text labels under
 * the Canvas's Info object and initializes an IMyIAP instance. Each coin-priced buy method checks
 * the balance against a fixed price, deducts it and adds stock, then calls updateInfo, which
 * refreshes every label and writes every counter back to PlayerPrefs. buyCoins hands off to
 * IMyIAP, and as an IMyAction, Shop credits coins in actDone or shows a failure toast in
 * actFalied. Scene changes go through the loadScene coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using UnityEngine.Purchasing;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class Shop : MonoBehaviour, IMyAction {

    Text textCoins;
    Text textBullet;
    Text textPetrol;
    Text textRocket;
    Text textMissile;
    Text textHealth;

    /// <summary>
    /// This initializer is replaced in Start by the stored value, which itself defaults to 10000
    /// when the key is missing.
    /// </summary>
    int numCoins=10000;
    int numBullet;
    int numPetrol;
    int numRocket;
    int numMissile;
    int numHealth;

    Transform toast;

    /// <summary>
    /// Created and initialized in Start; buyCoins calls into it.
    /// </summary>
    IMyIAP myIAP;
 
	// Use this for initialization
	void Start () {

        // WaitForSeconds uses scaled time, so a leftover timeScale of 0 would stall the toast and
        // loading delays.
        Time.timeScale = 1;
        toast = GameObject.Find("Canvas").transform.FindChild("Toast");

        Transform info = GameObject.Find("Canvas").transform.FindChild("Info");
        // Info's children are read by index: 0–5 are the counter labels in this order, and 6 is
        // the level label, so reordering them swaps the displayed values.
        textCoins = info.GetChild(0).GetComponent<Text>();
        textBullet = info.GetChild(1).GetComponent<Text>();
        textPetrol = info.GetChild(2).GetComponent<Text>();
        textRocket = info.GetChild(3).GetComponent<Text>();
        textMissile = info.GetChild(4).GetComponent<Text>();
        textHealth = info.GetChild(5).GetComponent<Text>();
    
        Text textLevelState = info.GetChild(6).GetComponent<Text>();
        textLevelState.text = "Level " + PlayerPrefs.GetInt("level", 1);

        // A missing key yields 1000, while a stored 0 is bumped to 100.
        numHealth = PlayerPrefs.GetInt("hp", 1000);
        if( numHealth== 0)
        {
            numHealth = 100;
                
        }
        
        numBullet = PlayerPrefs.GetInt("bullet", 1000);
        numRocket = PlayerPrefs.GetInt("rocket", 3);
        numMissile = PlayerPrefs.GetInt("missile", 3);
        numPetrol = PlayerPrefs.GetInt("petrol", 5);
        numCoins = PlayerPrefs.GetInt("coins", 10000);
        // Because updateInfo also saves, the first run writes these defaults to PlayerPrefs.
        updateInfo();

        myIAP = new IMyIAP();
        myIAP.InitializePurchasing();
        
	}

    private void updateInfo()
    {
        textCoins.text = "Coins : "+numCoins;
        textBullet.text = "Bullet : "+numBullet;
        textPetrol.text = "Petrol : "+numPetrol;
        textRocket.text = "Rocket : "+numRocket;
        textMissile.text = "Missile : "+numMissile;
        textHealth.text = "Health : "+numHealth;

        // Every counter is saved on each update, so any change made before this call persists, and
        // Save flushes PlayerPrefs to disk.
        PlayerPrefs.SetInt("hp", numHealth);
        PlayerPrefs.SetInt("bullet", numBullet);
        PlayerPrefs.SetInt("rocket", numRocket);
        PlayerPrefs.SetInt("missile", numMissile);
        PlayerPrefs.SetInt("petrol", numPetrol);
        PlayerPrefs.SetInt("coins", numCoins);
        PlayerPrefs.Save();
    }

    public void play()
    {
        StartCoroutine(loadScene("scene"));
    }

    public void backToLevelScene()
    {
        StartCoroutine(loadScene("level"));
        // The coroutine is still in its half-second wait here, so the ad is shown before loading
        // begins.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    IEnumerator loadScene(string scenename)
    {
        // After the delay, the Loading object is shown and the async load is polled once per frame
        // until it completes.
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Canvas").transform.FindChild("Loading").gameObject.SetActive(true);
        AsyncOperation asyn = Application.LoadLevelAsync(scenename);
        while (!asyn.isDone)
        {
            yield return null;
        }
    }

    IEnumerator showToastText(string str)
    {
        // The label is the first child of the toast's first child; the toast hides again after
        // three seconds.
        toast.gameObject.SetActive(true);
        toast.GetChild(0).GetChild(0).GetComponent<Text>().text = str;
        yield return new WaitForSeconds(3f);
        toast.gameObject.SetActive(false);
    }

    public void buyCoins()
    {
        myIAP.BuyConsumable1();
    }


    public void buyFistAidKit()
    {
        // The check is strict, so exactly 5000 coins passes and leaves a balance of 0.
        if (numCoins < 5000)
        {
            StartCoroutine(showToastText("You have not enough coins"));
            return;
        }
        numCoins -= 5000;
        numHealth += 500;
        StartCoroutine(showToastText("Congratulations! +500 Health"));
        updateInfo();
    }

    public void buyBullet()
    {
        if (numCoins < 3000)
        {
            StartCoroutine(showToastText("You have not enough coins"));
            return;
        }
        numCoins -= 3000;
        // Example: 10000 coins become 7000, and the bullet count rises by 150.
        numBullet += 150;
        updateInfo();
        StartCoroutine(showToastText("Congratulations! +150 bullet for machine gun."));
    }

    public void buyPetrol()
    {
        if (numCoins < 5000)
        {
            StartCoroutine(showToastText("You have not enough coins"));
            return;
        }
        numCoins -= 5000;
        numPetrol += 5;
        updateInfo();
        StartCoroutine(showToastText("Congratulations! +5L Petrol for flame gun."));
    }

    public void buyRocket()
    {
        if (numCoins < 6000)
        {
            StartCoroutine(showToastText("You have not enough coins"));
            return;
        }
        numCoins -= 6000;
        numRocket += 6;
        updateInfo();
        StartCoroutine(showToastText("Congratulations! +6 Rocket."));
    }

    public void buyMissile()
    {
        if (numCoins < 8000)
        {
            StartCoroutine(showToastText("You have not enough coins"));
            return;
        }
        numCoins -= 8000;
        numMissile += 6;
        updateInfo();
        StartCoroutine(showToastText("Congratulations! +6 Missile."));
    }


    /// <summary>
    /// Only the coin label and the coin key are updated here; for example, a value of 1000 on 7000
    /// coins gives 8000 and the toast "+1000 coins !".
    /// </summary>
    public void actDone(int value)
    {
        numCoins += value;
        textCoins.text = "coins : " + numCoins;
        PlayerPrefs.SetInt("coins", numCoins);
        PlayerPrefs.Save();
        StartCoroutine(showToastText("+" + value + " coins !"));
    }

    public void actFalied()
    {
        StartCoroutine(showToastText("IAP falied !"));
    }
}
