/*
 * Cycles a tappable character through a fixed set of expressions, each shown with its own sprite
 * and played with its own clip. Zenject supplies Settings through Construct, which also caches the
 * sprite renderer and audio source, so Start and every later SetSprite call rely on Construct
 * having run first. Each tap while interactable plays the tap clip, then advances to the next
 * state and applies its sprite and sound.
 */
using UnityEngine;
using Zenject;

public class Bobo : MonoBehaviour
{

    public enum States { Welcome, Relieved, Sceptical, Relaxed, Happy, Winking, Smiling }

    [System.Serializable]
    public class Settings
    {
        public Sprite Relieved;
        public Sprite Sceptical;
        public Sprite Relaxed;
        public Sprite Happy;
        public Sprite Winking;
        public Sprite Smiling;
        public Audio AudioClips;

        [System.Serializable]
        public class Audio
        {
            public AudioClip Tap;
            public AudioClip Relieved;
            public AudioClip Sceptical;
            public AudioClip Relaxed;
            public AudioClip Happy;
            public AudioClip Winking;
            public AudioClip Smiling;
            public AudioClip Welcome;
        }
    }


    public bool interactable;

    States currentState;

    Settings settings;

    SpriteRenderer _renderer;

    AudioSource audioSource;


    [Inject]
    public void Construct(Settings settings)
    {
        this.settings = settings;
        _renderer = GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
    }


    void Start()
    {
        currentState = States.Welcome;
        SetSprite(currentState);
    }


    private void OnMouseDown()
    {
        // Taps are ignored until SetInteraction enables them; before that the flag keeps whatever
        // value the Inspector gave it.
        if (!interactable) return;

        audioSource.PlayOneShot(settings.AudioClips.Tap);
        ToNextState();
    }


    void ToNextState()
    {
        // Past the last state the cycle wraps to Relieved, not Welcome, so Welcome is seen only at
        // start. For example, Smiling is 6, and 6 + 1 = 7 is not below the seven state names, so
        // the next state is Relieved.
        if ((int)currentState + 1 < System.Enum.GetNames(typeof(States)).Length)
        {
            currentState = currentState + 1;
        }
        else
        {
            currentState = States.Relieved;
        }

        SetSprite(currentState);
    }


    public void SetSprite(States state)
    {
        switch (state)
        {
            case States.Welcome:
                audioSource.PlayOneShot(settings.AudioClips.Welcome);
                // Welcome has no sprite of its own, so it shows the Smiling sprite but plays the
                // Welcome clip.
                _renderer.sprite = settings.Smiling;
                break;
            case States.Relieved:
                audioSource.PlayOneShot(settings.AudioClips.Relieved);
                _renderer.sprite = settings.Relieved;
                break;
            case States.Sceptical:
                audioSource.PlayOneShot(settings.AudioClips.Sceptical);
                _renderer.sprite = settings.Sceptical;
                break;
            case States.Relaxed:
                audioSource.PlayOneShot(settings.AudioClips.Relaxed);
                _renderer.sprite = settings.Relaxed;
                break;
            case States.Happy:
                audioSource.PlayOneShot(settings.AudioClips.Happy);
                _renderer.sprite = settings.Happy;
                break;
            case States.Winking:
                audioSource.PlayOneShot(settings.AudioClips.Winking);
                _renderer.sprite = settings.Winking;
                break;
            case States.Smiling:
                audioSource.PlayOneShot(settings.AudioClips.Smiling);
                _renderer.sprite = settings.Smiling;
                break;
            default:
                // Reached only for a value cast outside the enum's defined states.
                throw new System.ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }


    public virtual void SetInteraction(bool enable)
    {
        interactable = enable;
    }
}
