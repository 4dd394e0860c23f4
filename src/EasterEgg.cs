/*
 * Base for clickable scene objects that collect a special card. Subclasses call Construct to cache
 * their Animator and AudioSource, receive the card through SetCard, and check the interactable
 * flag before reacting to clicks.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour
{
    protected Card _specialCard;
    protected Animator _animator;
    protected AudioSource _audioSource;

    /// <summary>
    /// False by default, so clicks are ignored until SetInteraction(true) is called.
    /// </summary>
    protected bool interactable;

    /// <summary>
    /// The title of the card this object collects.
    /// </summary>
    public virtual string SpecialCardName { get { return null; } }

    protected void Construct()
    {
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }


    public void SetCard(Card card)
    {
        _specialCard = card;
    }

    public virtual bool CheckInteractivity()
    {
        return interactable;
    }

    public virtual void SetInteraction(bool enable)
    {
        interactable = enable;
    }
}
