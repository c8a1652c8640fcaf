using UnityEngine;

/// <summary>
/// An enemy's health. The first time it reaches zero the player gets its score and counts it
/// toward the level's target, and the enemy is removed.
/// </summary>
public class Health : MonoBehaviour {

    public float health = 300;
    public int score = 100;
    bool dead;

    public void ChangeHealth(float value) {
        if (dead)
            return;
        health += value;
        if (health <= 0) {
            dead = true;
            GameObject player = GameObject.FindWithTag("Player");
            if (player) {
                player.GetComponent<PlayerControl>().addScore(score);
                player.GetComponent<PlayerControl>().checkWin();
            }
            Destroy(gameObject);
        }
    }
}
