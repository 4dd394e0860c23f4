/*
 * Easter egg that plays a three-step coffee animation as it is clicked and collects its special
 * card once the cup has been emptied enough times. Its settings come from the injected easter-egg
 * settings, after the base Construct has cached the Animator and AudioSource. Each click is
 * ignored unless the object is interactable. A click fires the trigger for the current step, plays
 * that step's clip only if nothing is already playing, and moves the step 1→2→3→1. Emptying is
 * counted separately, through CoffeeEmptied.
 */
using UnityEngine;
using Zenject;

public class Coffee : EasterEgg
{
    private Settings _settings;
    private int _timesEmptied = 0;
    /// <summary>
    /// Current step of the click cycle, from 1 to 3; any other value is reset to 1 on the next
    /// click without animating or playing sound.
    /// </summary>
    private int _state = 1;

    public override string SpecialCardName { get { return _settings.SpecialCardName; } }

    [System.Serializable]
    public class Settings
    {
        public string SpecialCardName;
        public int TimesEmptied;
        public Audio CoffeeAudio;

        [System.Serializable]
        public class Audio
        {
            public AudioClip Clip1;
            public AudioClip Clip2;
            public AudioClip Clip3;
        }
    }

    [Inject]
    private void Construct(MiscSettingsInstaller.EasterEggs settings)
    {
        Construct();
        _settings = settings.CoffeeSettings;
    }

    private void OnMouseDown()
    {
        // Because we are dealing with raycasts the EasterEgg
        // gets interactivity set to false while the cardPlaceholder
        // is still active and thus blocking the raycast on the EasterEgg
        // this fixes that issue
        if (!CheckInteractivity()) return;

        switch (_state)
        {
            case 1:
                _animator.SetTrigger("c1");
                if (!_audioSource.isPlaying)
                {
                    _audioSource.PlayOneShot(_settings.CoffeeAudio.Clip1);
                }
                _state++;
                break;
            case 2:
                _animator.SetTrigger("c2");
                if (!_audioSource.isPlaying)
                {
                    _audioSource.PlayOneShot(_settings.CoffeeAudio.Clip2);
                }
                _state++;
                break;
            case 3:
                _animator.SetTrigger("c3");
                if (!_audioSource.isPlaying)
                {
                    _audioSource.PlayOneShot(_settings.CoffeeAudio.Clip3);
                }
                _state = 1;
                break;
            // An out-of-range step plays nothing here; the next click starts again at step 1.
            default:
                _state = 1;
                break;
        }
    }

    public void CoffeeEmptied()
    {
        _timesEmptied += 1;

        print(_timesEmptied);

        // Collects at most once. With TimesEmptied 3, the third call collects, and later calls see
        // Collected and skip. SetCard must have run first.
        if (_timesEmptied >= _settings.TimesEmptied && !_specialCard.Collected)
        {
            _specialCard.Collect();
        }
    }
}
