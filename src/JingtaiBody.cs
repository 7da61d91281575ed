/*
 * When an object named Car or Carrier hits this body, it puts the game-over message for its type
 * in the tip (Human 0, Dog 1, anything else 2). It then raises GameData.isGameOver, which
 * GameOverMenu's Update picks up, plays the hit sound and vibrates the device.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour
{
    public AudioSource hitSound;
    public string type = "Building";

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Car" || collision.gameObject.name == "Carrier")
        {
            if (type == "Dog")
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[1]);
            else if (type == "Human")
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[0]);
            else
                GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[2]);
            // The tip text is set before the flag, so the menu already has its message when it
            // opens.
            GameData.isGameOver = true;
            if (GameData.isOnSound)
            {
                this.hitSound.volume = GameData.soundValue;
                this.hitSound.Play();
            }

            Handheld.Vibrate();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
