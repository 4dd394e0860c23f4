/*
 * Keeps four audio mixer channels (Master, Music, SFX, VO) in step with their sliders, mute icons
 * and a saved SoundSettings file. Initialize loads the saved values, or creates and saves
 * defaults, then applies them to the mixer and the UI. ValueChanged, MuteClicked and ResetSound
 * each edit the shared _saveData, reapply UI and mixer, and save again, so the file follows the
 * latest change. Volumes go to exposed mixer parameters named after the channels. A muted channel
 * gets SOUND_OFF instead, while its stored volume is kept for later unmuting.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using UnityEngine.Audio;
using System;

public class SoundManager : IInitializable
{
    [Serializable]
    public class Settings
    {
        public AudioMixer MainMixer;
    }

    /// <summary>
    /// Written and read through SaveUtillity with JsonUtility. It holds one volume and one mute
    /// flag per channel.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public bool MusicMuted;
        public float MusicVolume;

        public bool SFXMuted;
        public float SFXVolume;

        public bool VOMuted;
        public float VOVolume;

        public bool MasterMuted;
        public float MasterVolume;

        public SaveData(bool musicMuted, float musicVolume, bool sfxMuted, float sfxVolume, bool voMuted, float voVolume, bool masterMuted, float masterVolume)
        {
            MusicMuted = musicMuted;
            MusicVolume = musicVolume;

            SFXMuted = sfxMuted;
            SFXVolume = sfxVolume;

            VOMuted = voMuted;
            VOVolume = voVolume;

            MasterMuted = masterMuted;
            MasterVolume = masterVolume;
        }
    }

    public class ValueChangedSignal : Signal<Parameters, ValueChangedSignal>
    { }

    public class MuteClickedSignal : Signal<Parameters, MuteClickedSignal>
    { }

    public class ResetClickedSignal : Signal<ResetClickedSignal>
    { }

    public enum Channels
    {
        Master,
        Music,
        SFX,
        VO
    }

    /// <summary>
    /// Mute signals use only Channel. The float-only constructor leaves Channel at its default,
    /// Master.
    /// </summary>
    public class Parameters
    {
        public Channels Channel;
        public float Value;

        public Parameters(Channels channel)
        {
            Channel = channel;
        }

        public Parameters(float value)
        {
            Value = value;
        }

        public Parameters(Channels channel, float value)
        {
            Channel = channel;
            Value = value;
        }
    }

    /// <summary>
    /// This value is written to a muted channel's mixer parameter in place of its stored volume.
    /// </summary>
    private const int SOUND_OFF = -80;
    /// <summary>
    /// A slider value exactly equal to this mutes the channel instead of being stored as its
    /// volume.
    /// </summary>
    private const int SLIDER_MIN = -35;

    private SaveData _saveData;

    private readonly SaveUtillity _saveUtillity;
    private readonly AudioMixer _audioMixer;

    private readonly Slider _masterVolume;
    private readonly Slider _musicVolume;
    private readonly Slider _voVolume;
    private readonly Slider _sfxVolume;

    private readonly Image _muteMaster;
    private readonly Image _muteSFX;
    private readonly Image _muteVO;
    private readonly Image _muteMusic;

    [Inject]
    public SoundManager(SaveUtillity saveUtillity, Settings soundSettings, [Inject(Id = "masterVolume")] Slider masterVolume, [Inject(Id = "muteMaster")] Image muteMaster,
                        [Inject(Id = "sfxVolume")] Slider sfxVolume, [Inject(Id = "muteSFX")] Image muteSFX,
                        [Inject(Id = "voVolume")] Slider voVolume, [Inject(Id = "muteVO")] Image muteVO,
                        [Inject(Id = "musicVolume")] Slider musicVolume, [Inject(Id = "muteMusic")] Image muteMusic)
    {
        _audioMixer = soundSettings.MainMixer;

        _saveUtillity = saveUtillity;

        _masterVolume = masterVolume;
        _muteMaster = muteMaster;

        _sfxVolume = sfxVolume;
        _muteSFX = muteSFX;

        _voVolume = voVolume;
        _muteVO = muteVO;

        _musicVolume = musicVolume;
        _muteMusic = muteMusic;
    }

    public void Initialize()
    {
        _saveData = _saveUtillity.Load<SaveData>(SaveFileType.SoundSettings);

        if (_saveData == null)
        {
            // No saved file means every channel starts unmuted at volume 0. The defaults are saved
            // right away, so the file exists on the next start.
            _saveData = new SaveData(false, 0, false, 0, false, 0, false, 0);
            _saveUtillity.Save<SaveData>(_saveData, SaveFileType.SoundSettings);
        }

        SetMixer();
        SetUI();
    }

    private void SetMixer()
    {
        // Volumes are written first and muted channels are then overwritten, so mute wins while
        // the stored volume stays unchanged. For example, with Music at -10 and muted, the mixer
        // gets -10 and then -80.
        _audioMixer.SetFloat("Master", _saveData.MasterVolume);
        _audioMixer.SetFloat("Music", _saveData.MusicVolume);
        _audioMixer.SetFloat("SFX", _saveData.SFXVolume);
        _audioMixer.SetFloat("VO", _saveData.VOVolume);

        if (_saveData.MasterMuted)
        {
            _audioMixer.SetFloat("Master", SOUND_OFF);
        }
        if (_saveData.MusicMuted)
        {
            _audioMixer.SetFloat("Music", SOUND_OFF);
        }
        if (_saveData.SFXMuted)
        {
            _audioMixer.SetFloat("SFX", SOUND_OFF);
        }
        if (_saveData.VOMuted)
        {
            _audioMixer.SetFloat("VO", SOUND_OFF);
        }
    }

    private void SetUI()
    {
        _muteMaster.enabled = _saveData.MasterMuted;
        // The mute icon is shown when the channel is muted. A muted channel's slider is left where
        // it is rather than reset to the stored volume.
        if (!_saveData.MasterMuted)
        {
            _masterVolume.value = _saveData.MasterVolume;
        }

        _muteMusic.enabled = _saveData.MusicMuted;
        if (!_saveData.MusicMuted)
        {
            _musicVolume.value = _saveData.MusicVolume;
        }

        _muteSFX.enabled = _saveData.SFXMuted;
        if (!_saveData.SFXMuted)
        {
            _sfxVolume.value = _saveData.SFXVolume;
        }

        _muteVO.enabled = _saveData.VOMuted;
        if (!_saveData.VOMuted)
        {
            _voVolume.value = _saveData.VOVolume;
        }
    }

    public void ValueChanged(Parameters parameters)
    {
        switch (parameters.Channel)
        {
            case Channels.Master:
                // The comparison is an exact float match. Dragging to -35 sets MasterMuted but
                // keeps the previous MasterVolume, whereas -20 unmutes and stores -20 as the
                // volume.
                if (parameters.Value == SLIDER_MIN)
                {
                    _saveData.MasterMuted = true;
                }
                else
                {
                    _saveData.MasterMuted = false;
                    _saveData.MasterVolume = parameters.Value;
                }
                break;

            case Channels.Music:

                if (parameters.Value == SLIDER_MIN)
                {
                    _saveData.MusicMuted = true;
                }
                else
                {
                    _saveData.MusicMuted = false;
                    _saveData.MusicVolume = parameters.Value;
                }
                break;

            case Channels.VO:

                if (parameters.Value == SLIDER_MIN)
                {
                    _saveData.VOMuted = true;
                }
                else
                {
                    _saveData.VOMuted = false;
                    _saveData.VOVolume = parameters.Value;
                }
                break;

            case Channels.SFX:

                if (parameters.Value == SLIDER_MIN)
                {
                    _saveData.SFXMuted = true;
                }
                else
                {
                    _saveData.SFXMuted = false;
                    _saveData.SFXVolume = parameters.Value;
                }
                break;

            default:
                break;
        }

        SetUI();
        SetMixer();
        // Every slider move rewrites the whole settings file.
        _saveUtillity.Save<SaveData>(_saveData, SaveFileType.SoundSettings);
    }

    public void MuteClicked(Parameters parameters)
    {
        switch (parameters.Channel)
        {
            case Channels.Master:
                // Only the flag flips. For example, if Music was muted by dragging to -35 with -12
                // stored, a click unmutes it and SetUI moves the slider back to -12.
                _saveData.MasterMuted = !_saveData.MasterMuted;
                break;

            case Channels.Music:
                _saveData.MusicMuted = !_saveData.MusicMuted;
                break;

            case Channels.VO:
                _saveData.VOMuted = !_saveData.VOMuted;
                break;

            case Channels.SFX:
                _saveData.SFXMuted = !_saveData.SFXMuted;
                break;

            default:
                break;
        }

        SetUI();
        SetMixer();
        _saveUtillity.Save<SaveData>(_saveData, SaveFileType.SoundSettings);
    }

    public void ResetSound()
    {
        // Every channel goes back to unmuted at 0, and that is applied to the mixer and the
        // sliders, then saved.
        _saveData = new SaveData(false, 0, false, 0, false, 0, false, 0);

        SetMixer();
        SetUI();
        _saveUtillity.Save<SaveData>(_saveData, SaveFileType.SoundSettings);
    }
}
