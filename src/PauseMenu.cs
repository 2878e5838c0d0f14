/*
 * Toggles a pause menu from Escape, Menu or Space and from on-screen buttons, recording the state
 * in GameManager.instance.Pause. Opening moves the canvas to the camera, switches it to camera
 * space and pushes the pause button 1000 units along z; closing reverses each step. The level and
 * menu buttons destroy the shared managers before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

    public Canvas pauseMenu;

    private GameObject mainCamera;
    private GameObject pauseButton;

    /// <summary>
    /// The only record of the toggle state. Every entry point goes through PauseMenuOnOff, so the
    /// open and close branches stay in step.
    /// </summary>
    private bool pauseMenuIsOpened;

    #region
    private void Awake()
    {
        // The camera and pause button are looked up once, by tag and by name, and the toggle
        // reuses them on every press.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        pauseButton = GameObject.Find("ButtonPause");
    }
    #endregion

    #region [input checking]
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Space))
        {
            PauseMenuOnOff();
        }
    }
    #endregion

    #region [buttons press functions]

    public void PauseButtonPressed()
    {
        PauseMenuOnOff();
    }

    public void ClosePauseMenu()
    {
        PauseMenuOnOff();
    }

    public void ToMainMenu()
    {
        Destroy(GameManager.instance);
        Destroy(CombatManager.instance);
        Destroy(LevelManager.instance.gameObject);
        GameManager.instance.Pause = false;
        SceneManager.LoadScene("main_menu");
    }

    #endregion

    #region [code for pause menu]

    public void PauseMenuOnOff()
    {
        if (pauseMenuIsOpened)
        {
            pauseMenu.transform.position = new Vector3(-1000, 20, -200);
            pauseButton.transform.position -= new Vector3(0, 0, 1000);
            GameManager.instance.Pause = false;
            pauseMenu.renderMode = RenderMode.WorldSpace;
            pauseMenuIsOpened = false;
        }
        else
        {
            pauseMenu.transform.position = mainCamera.transform.position;
            Debug.Log("camera pos: " + mainCamera.transform.position);
            pauseButton.transform.position += new Vector3(0, 0, 1000);
            GameManager.instance.Pause = true;
            pauseMenu.renderMode = RenderMode.ScreenSpaceCamera;
            pauseMenuIsOpened = true;
        }
    }

    #endregion

    public void ToLevel(int levelNumber)
    {
        Destroy(GameManager.instance);
        Destroy(CombatManager.instance);
        Destroy(LevelManager.instance.gameObject);
        GameManager.instance.Pause = false;
        SceneManager.LoadScene("level_" + levelNumber);
    }
}
