/*
 * Counts one point per frame while play has started and the player lives, copying it to its own
 * Text, the EndScore Text and SpawnFakers.score. After death it raises highscore if this run beat
 * it; highscore survives Restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public int score;
    public int highscore;
    public bool ok;
    public bool dead;

    private void Update()
    {
        if (ok == true && dead == false)
        {
            score += 1;
            gameObject.GetComponent<Text>().text = score.ToString();
            GameObject.FindWithTag("EndScore").GetComponent<Text>().text = score.ToString();
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().score = score;
        }
        else if (dead)
        {
            if (score > highscore)
            {
                highscore = score;
                GameObject.FindWithTag("Highscore").GetComponent<Text>().text = highscore.ToString();
            }
        }
    }
}
