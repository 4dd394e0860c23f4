/*
 * Shows an NPC's expression as a UI sprite with a matching sound, looked up by ConversationState
 * from the injected Settings. The last set found is cached, and CheckData fetches a new one only
 * when the requested state differs, recording that state as current. States can be set by enum
 * value or by name; unknown names are logged and ignored. Start shows Smiling.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using System;
using UnityEngine.UI;

public class NpcConversation : MonoBehaviour
{
    [Serializable]
    public class Settings
    {
        public AudioClip[] sounds;
        public List<ConversationStateSet> conversationStateSets = new List<ConversationStateSet>();

        public ConversationStateSet ReturnConversationStateSet(ConversationState conversationState)
        {
            // Returns the first set for the state, so any duplicate entries are ignored. A missing
            // state logs a warning and returns null.
            ConversationStateSet conversationStateSet = conversationStateSets.FirstOrDefault(set => set.conversationState == conversationState);

            if(conversationStateSet == null)
            {
                Debug.LogWarning("Missing " + conversationState.ToString() + " from ConversationSets");
            }

            return conversationStateSet;
        }
    }

    [Serializable]
    public class ConversationStateSet
    {
        public ConversationState conversationState;
        public Sprite sprite;
        public AudioClip audioClip;
    }

    ConversationState currentConversationState;

    ConversationStateSet conversationStateSet;

    Settings settings;

    Image image;

    AudioSource audioSource;

    int totalStates;

    [Inject]
    public void Construct(Settings settings)
    {
        this.settings = settings;
    }

    void Awake()
    {
        image = GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        totalStates = Enum.GetNames(typeof(ConversationState)).Length;

        currentConversationState = ConversationState.Smiling;
        UpdateState(currentConversationState);
    }


    private void CheckData(ConversationState conversationState)
    {
        if (conversationStateSet == null || conversationStateSet.conversationState != conversationState)
        {
            // The assignment inside the call records the requested state as current even when the
            // lookup fails. A null result leaves the cache empty, so the next call looks it up
            // again.
            conversationStateSet = settings.ReturnConversationStateSet(currentConversationState = conversationState);
        }
    }


    public void UpdateStateByEnumName(string enumName)
    {
        ConversationState conversationState = ReturnConversationByEnumName(enumName);

        // none serves as the not-found marker, so it can never be chosen by name.
        if (conversationState != ConversationState.none)
        {
            UpdateState(conversationState);
        }
    }


    public void UpdateState(ConversationState conversationState)
    {
        CheckData(conversationState);

        // The set is null when the state has no entry, so nothing is shown or played.
        if (conversationStateSet != null)
        {
            // UpdateSprite and PlaySfx run CheckData again with the cached state, which hits the
            // cache.
            UpdateSprite(conversationStateSet.conversationState);
            PlaySfx(conversationStateSet.conversationState);
        }
    }


    public void UpdateSprite(ConversationState conversationState)
    {
        CheckData(conversationState);

        if(image != null && conversationStateSet != null)
        {
            image.sprite = conversationStateSet.sprite;
        }
    }


    public void PlaySound(AudioClip audioClip)
    {
        if(audioSource!=null && audioClip != null)
        {
            audioSource.PlayOneShot(audioClip);
        }
    }


    public void PlaySfx(ConversationState conversationState)
    {
        CheckData(conversationState);
        if (audioSource!=null && conversationStateSet != null)
        {
            audioSource.PlayOneShot(conversationStateSet.audioClip);
        }

    }


    public void PlaySoundByEnumName(string enumName)
    {
        // The set is looked up directly, bypassing the cache and the current state. The name is
        // parsed once for each set compared, so an unknown name logs a warning per set before the
        // not-found warning.
        ConversationStateSet stateSet = settings.conversationStateSets.FirstOrDefault(set => set.conversationState == ReturnConversationByEnumName(enumName));

        if (stateSet == null)
        {
            Debug.LogWarning("Cannot find " + enumName + " in conversationStateSets");
            return;
        }

        AudioClip clip = stateSet.audioClip;

        if (audioSource != null)
        {
            audioSource.PlayOneShot(clip);
        }
        else
        {
            Debug.LogWarning(gameObject.name + " audioSource is null");
        }
    }


    ConversationState ReturnConversationByEnumName(string enumName)
    {
        // The match is exact and case-sensitive, so Enum.Parse runs only on a name already known
        // to exist.
        if (!Enum.GetNames(typeof(ConversationState)).Contains(enumName))
        {
            Debug.LogWarning(enumName + " not exists in state");
            return ConversationState.none;
        }

        return (ConversationState)Enum.Parse(typeof(ConversationState), enumName);
    }
}
