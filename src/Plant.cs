using UnityEngine;
using Zenject;

/// <summary>
/// A press-and-hold object. The card is collected once the mouse has been held for ClickTime
/// seconds.
/// </summary>
public class Plant : EasterEgg
{
    private Settings _settings;
    private float _clickStarted;
    public override string SpecialCardName { get { return _settings.SpecialCardName; } }

    [System.Serializable]
    public class Settings
    {
        public string SpecialCardName;
        public float ClickTime;
        public Audio PlantAudio;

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
        _settings = settings.PlantSettings;
    }

    private void OnMouseDown()
    {
        // Because we are dealing with raycasts the EasterEgg
        // gets interactivity set to false while the cardPlaceholder
        // is still active and thus blocking the raycast on the EasterEgg
        // this fixes that issue
        if (!CheckInteractivity()) return;

        _animator.SetBool("Plant", true);

        if (!_audioSource.isPlaying)
        {
            // Uses Play instead of PlayOneShot so that OnMouseUp can stop the sound when the press
            // ends.
            _audioSource.clip = _settings.PlantAudio.Clip;
            _audioSource.Play();

        }

        // Records when the press began. Update treats zero as no press yet.
        _clickStarted = Time.time;
    }

    private void OnMouseUp()
    {
        // The press is released here, so a short click collects nothing.
        _animator.SetBool("Plant", false);
        _audioSource.Stop();
        _clickStarted = 0;

    }

    private void Update()
    {
        if (_clickStarted == 0) return; // No click registered in OnMouseDown()

        // The hold time is measured from the last press. The Collected check stops Collect from
        // repeating every frame.
        if (Time.time - _clickStarted >= _settings.ClickTime && !_specialCard.Collected)
        {
            _specialCard.Collect();
            _animator.SetBool("Plant", false);
        }
    }
}
