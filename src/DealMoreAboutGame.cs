/*
 * Toggles a help panel and an about panel: Start hides both, and the parameterless deal* methods
 * open or close each one. dealMoreGame opens an external web page instead.
 */
using UnityEngine;

public class DealMoreAboutGame : MonoBehaviour {

    public GameObject mhelpGame;
    public GameObject mAboutGame;
    void Start () {
        hideMoreAndAbout();
	}

    void hideMoreAndAbout()
    {
        mhelpGame.SetActive(false);
        mAboutGame.SetActive(false);
    }
    void dealMoreGame()
    {
        Application.OpenURL("http://www.play.cn/");
    }
    void dealAboutGame()
    {
        mAboutGame.SetActive(true);
    }
    void dealHelpGame()
    {
        mhelpGame.SetActive(true);
    }
    void dealHelpClose()
    {
        mhelpGame.SetActive(false);
    }
    void dealAboutClose()
    {
        mAboutGame.SetActive(false);
    }
}
