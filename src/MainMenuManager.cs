/*
 * Drives the main menu by moving the menu holder and its canvases, and loads scenes for the level
 * buttons. Each submenu opens by shifting this object 10 units right and placing its canvas at (0,
 * 0, 3); closing shifts it back and parks the canvas off to a side. The encyclopedy, about and
 * music pages swap places with the info menu without moving this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {

    public Canvas levelSelectionMenu;
    public Canvas infoMenu;
    public Canvas optionsMenu;
    public Canvas encyclopedy;
    public Canvas aboutus;
    public Canvas aboutMusic;

    #region [code for main menu camera translation]

    public void ExitGame()
    {
        Application.Quit();
    }

    public void OpenLevelSelectionMenu()
    {
        // The shift is relative, so open and close calls must stay paired: two opens without a
        // close leave this object 20 units over.
        transform.position += new Vector3(10, 0, 0);
        levelSelectionMenu.transform.position = new Vector3(0, 0, 3);
    }

    public void BackToMainMenu()
    {
        transform.position -= new Vector3(10, 0, 0);
        levelSelectionMenu.transform.position = new Vector3(0, 12, 3);
    }

    public void OpenOptionsMenu()
    {
        transform.position += new Vector3(10, 0, 0);
        optionsMenu.transform.position = new Vector3(0, 0, 3);
    }

    public void CloseOptionsMenu()
    {
        transform.position -= new Vector3(10, 0, 0);
        optionsMenu.transform.position = new Vector3(12, 0, 3);
    }

    public void OpenInfoMenu()
    {
        transform.position += new Vector3(10, 0, 0);
        infoMenu.transform.position = new Vector3(0, 0, 3);
    }

    public void CloseInfoMenu()
    {
        transform.position -= new Vector3(10, 0, 0);
        infoMenu.transform.position = new Vector3(-12, 0, 3);
    }

    public void OpenEncyclopedy()
    {
        encyclopedy.transform.position = new Vector3(0, 0, 3);
        // The info menu is parked at x -12, the same spot CloseInfoMenu uses, and the matching
        // close call brings it back to the centre.
        infoMenu.transform.position = new Vector3(-12, 0, 3);
    }

    public void CloseEncyclopedy()
    {
        encyclopedy.transform.position = new Vector3(0, -24, 3);
        infoMenu.transform.position = new Vector3(0, 0, 3);
    }

    public void OpenAboutUs()
    {
        aboutus.transform.position = new Vector3(0, 0, 3);
        infoMenu.transform.position = new Vector3(-12, 0, 3);
    }

    public void CloseAboutUs()
    {
        aboutus.transform.position = new Vector3(0, -24, 3);
        infoMenu.transform.position = new Vector3(0, 0, 3);
    }

    public void OpenAboutMusic()
    {
        aboutMusic.transform.position = new Vector3(0, 0, 3);
        infoMenu.transform.position = new Vector3(-12, 0, 3);
    }

    public void CloseAboutMusic()
    {
        // This page parks at (-18, -24), while the other info pages use (0, -24).
        aboutMusic.transform.position = new Vector3(-18, -24, 3);
        infoMenu.transform.position = new Vector3(0, 0, 3);
    }

    #endregion
    /// <summary>
    /// Each button loads its scene by name, and the name must match a scene in the build settings
    /// and the level names checked in GameManager.Awake.
    /// </summary>
    public void ToLevel1()
    {
        SceneManager.LoadScene("level_1");
    }

    public void ToLevel2()
    {
        SceneManager.LoadScene("level_2");
    }

    public void ToLevel3()
    {
        SceneManager.LoadScene("level_3");
    }

    public void ToLevel4()
    {
        SceneManager.LoadScene("level_4");
    }

    public void ToLevel5()
    {
        SceneManager.LoadScene("level_5");
    }

    public void ToLevel6()
    {
        SceneManager.LoadScene("level_6");
    }

    public void ToLevel7()
    {
        SceneManager.LoadScene("level_7");
    }

    public void ToMainMenu()
    {
        SceneManager.LoadScene("main_menu");
    }


}
