using UnityEngine;
using Zenject;

/// <summary>
/// Each click plays the pen animation and counts toward TimesClicked. Collection stops once the
/// card is collected.
/// </summary>
public class Pen : EasterEgg
{
    private Settings _settings;
    private int _timesClicked = 0;
    public override string SpecialCardName { get { return _settings.SpecialCardName; } }

    [System.Serializable]
    public class Settings
    {
        public string SpecialCardName;
        public int TimesClicked;
        public Audio PenAudio;

        [System.Serializable]
        public class Audio
        {
            public AudioClip Clip;
        }
    }

    [Inject]
    private void Construct(MiscSettingsInstaller.EasterEggs settings)
    {
        Construct();
        _settings = settings.PenSettings;
    }

    private void OnMouseDown()
    {
        // Because we are dealing with raycasts the EasterEgg
        // gets interactivity set to false while the cardPlaceholder
        // is still active and thus blocking the raycast on the EasterEgg
        // this fixes that issue
        if (!CheckInteractivity()) return;

        // The bool stays set until StopPen clears it.
        _animator.SetBool("Pen", true);

        // The clip is skipped while one is already playing, but the click still counts.
        if (!_audioSource.isPlaying)
        {
            _audioSource.PlayOneShot(_settings.PenAudio.Clip);
        }

        _timesClicked += 1;

        // Uses >= so that clicks made after the threshold, or a threshold of zero, still collect.
        if (_timesClicked >= _settings.TimesClicked && !_specialCard.Collected)
        {
            _specialCard.Collect();
        }
    }

    public void StopPen()
    {
        _animator.SetBool("Pen", false);
    }
}
