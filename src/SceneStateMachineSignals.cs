/*
 * Gives UI buttons their entry points. Each public method plays a sound on the injected sfx
 * source, then fires the matching SceneStateManager signal, so the active state decides what the
 * click means. Most buttons play the shared click clip, while settings and help play a random clip
 * from the coffee bloom list. Team selection calls the manager directly instead of firing a
 * signal, and logout reloads the main scene without going through the state machine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class SceneStateMachineSignals : MonoBehaviour
{
    private SceneStateManager.PlayButtonClickedSignal _playButtonClicked;
    private SceneStateManager.CloseButtonClickedSignal _closeButtonClicked;
    private SceneStateManager.ExitButtonClickedSignal exitButtonClicked;
    private SceneStateManager.LoginButtonClickedSignal loginButtonClicked;
    private SceneStateManager.PrintButtonClickedSignal printButtonClicked;
    private SceneStateManager.SettingsButtonClickedSignal _settingsButtonClicked;
    private SceneStateManager.HelpButtonClickedSignal _helpButtonClicked;
    private SceneStateManager.TurnButtonClickedSignal _turnButtonClicked;
    private AudioSource _audioSource;
    private List<AudioClip> _coffeeAudioClips;
    private AudioClip _click;

    private SceneStateManager sceneStateManager;

    [Zenject.Inject]
    void Construct(SceneStateManager.PlayButtonClickedSignal playButtonClicked, SceneStateManager.CloseButtonClickedSignal closeButtonClicked, SceneStateManager.ExitButtonClickedSignal exitButtonClicked, SceneStateManager.SettingsButtonClickedSignal settingsButtonClicked, SceneStateManager.HelpButtonClickedSignal helpButtonClicked, SceneStateManager.TurnButtonClickedSignal turnButtonClicked, SceneStateManager.LoginButtonClickedSignal loginButtonClicked, SceneStateManager.PrintButtonClickedSignal printButtonClicked, SceneStateManager sceneStateManager, MiscSettingsInstaller.UIAudio.Settings uiAudioSettings, [Zenject.Inject(Id = "sfx")] AudioSource audioSource)
    {
        _playButtonClicked = playButtonClicked;
        _closeButtonClicked = closeButtonClicked;
        this.exitButtonClicked = exitButtonClicked;
        _settingsButtonClicked = settingsButtonClicked;
        _helpButtonClicked = helpButtonClicked;
        _turnButtonClicked = turnButtonClicked;
        this.loginButtonClicked = loginButtonClicked;
        this.printButtonClicked = printButtonClicked;
        this.sceneStateManager = sceneStateManager;

        _audioSource = audioSource;
        _coffeeAudioClips = uiAudioSettings.CoffeeAudioClips.Bloom;
        _click = uiAudioSettings.ButtonsClips.Click;
    }

    public void PlayButtonClicked()
    {
        // The sound starts before the signal fires, so it plays even if the handler then switches
        // state or panels.
        _audioSource.PlayOneShot(_click);
        _playButtonClicked.Fire();
    }

    public void CloseButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        _closeButtonClicked.Fire();
    }

    public void ExitButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        exitButtonClicked.Fire();
    }

    public void SettingsButtonClicked()
    {
        // Random.Range with ints excludes its upper bound, so the index runs from 0 to Count-1;
        // e.g. 3 clips give 0, 1 or 2. The list must hold at least one clip, or the indexer
        // throws.
        _audioSource.PlayOneShot(_coffeeAudioClips[Random.Range(0, _coffeeAudioClips.Count)]);
        _settingsButtonClicked.Fire();
    }

    public void HelpButtonClicked()
    {
        _audioSource.PlayOneShot(_coffeeAudioClips[Random.Range(0, _coffeeAudioClips.Count)]);
        _helpButtonClicked.Fire();
    }

    public void TurnButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        _turnButtonClicked.Fire();
    }

    public void LoginButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        loginButtonClicked.Fire();
    }

    public void TeamSelect(int value)
    {
        _audioSource.PlayOneShot(_click);        
        // The index goes straight to SceneStateManager.TeamSelect, with no signal in between.
        sceneStateManager.TeamSelect(value);
    }

    public void LogoutButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        // The scene is loaded by name, so it must be listed in the build settings.
        SceneManager.LoadSceneAsync("main");
    }

    public void PrintButtonClicked()
    {
        _audioSource.PlayOneShot(_click);
        printButtonClicked.Fire();
    }
}
