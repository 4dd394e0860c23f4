/*
 * Turns UI events into SoundManager's signals. Each public method takes a slider or no argument,
 * so it can serve as a UI event handler. It fires the matching signal with the channel and, for
 * sliders, the slider's current value. Zenject injects the three signals through Construct, which
 * must run before any handler fires.
 */
using UnityEngine;
using Zenject;

public class SoundManagerSignals : MonoBehaviour
{
    private SoundManager.ValueChangedSignal _valueChanged;
    private SoundManager.MuteClickedSignal _muteClicked;
    private SoundManager.ResetClickedSignal _resetClicked;

    [Inject]
    public void Construct(SoundManager.ValueChangedSignal valueChanged, SoundManager.MuteClickedSignal muteClicked, SoundManager.ResetClickedSignal resetClicked)
    {
        _valueChanged = valueChanged;
        _muteClicked = muteClicked;
        _resetClicked = resetClicked;
    }

    public void MasterValueChanged(UnityEngine.UI.Slider slider)
    {
        // The slider value is sent unchanged, and SoundManager treats exactly -35 as mute.
        _valueChanged.Fire(new SoundManager.Parameters(SoundManager.Channels.Master, slider.value));
    }

    public void VOValueChanged(UnityEngine.UI.Slider slider)
    {
        _valueChanged.Fire(new SoundManager.Parameters(SoundManager.Channels.VO, slider.value));
    }

    public void SFXValueChanged(UnityEngine.UI.Slider slider)
    {
        _valueChanged.Fire(new SoundManager.Parameters(SoundManager.Channels.SFX, slider.value));
    }

    public void MusicValueChanged(UnityEngine.UI.Slider slider)
    {
        _valueChanged.Fire(new SoundManager.Parameters(SoundManager.Channels.Music, slider.value));
    }


    public void MasterMuteClicked()
    {
        // A mute signal carries only the channel, and its Value stays 0 and is ignored by
        // MuteClicked.
        _muteClicked.Fire(new SoundManager.Parameters(SoundManager.Channels.Master));
    }

    public void VOMuteClicked()
    {
        _muteClicked.Fire(new SoundManager.Parameters(SoundManager.Channels.VO));
    }

    public void SFXMuteClicked()
    {
        _muteClicked.Fire(new SoundManager.Parameters(SoundManager.Channels.SFX));
    }

    public void MusicMuteClicked()
    {
        _muteClicked.Fire(new SoundManager.Parameters(SoundManager.Channels.Music));
    }

    public void ResetClicked()
    {
        // Reset carries no parameters because it affects every channel at once.
        _resetClicked.Fire();
    }
}
