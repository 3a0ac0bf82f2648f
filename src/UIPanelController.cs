/*
 * Switches the menu's three panels on button events and changes music through shared services; on
 * start it plays the menu theme and applies the saved graphics level.
 */
using Calvolor.Services;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPanelController : MonoBehaviour
{

    [SerializeField]
    private GameObject _mainMenu;
    [SerializeField]
    private GameObject _loading;
    [SerializeField]
    private GameObject _settings;


    private void Start()
    {
        ServiceManager.GetInstance().GetService<AudioService>().PlayMenuTheme();
        // GraphicLevel is used directly as an index into the project's quality levels, so it must
        // follow their order.
        QualitySettings.SetQualityLevel(ServiceManager.GetInstance().GetService<ConfigurationService>().GraphicLevel); 
    }

    public void OnStartClick()
    {
        _mainMenu.SetActive(false);
        _loading.SetActive(true);
        ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrack();
    }

    public void OnExitClick()
    {
        _mainMenu.SetActive(false);
        _loading.SetActive(true);
        ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrack();
    }

    /// <summary>
    /// Settings replaces the main menu; OnSettingClose swaps them back.
    /// </summary>
    public void OnSettingsClick()
    {
        _mainMenu.SetActive(false);
        _settings.SetActive(true);
    }

    public void OnSettingClose()
    {
        _settings.SetActive(false);
        _mainMenu.SetActive(true);
    }
}
