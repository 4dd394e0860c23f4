// Stand-in for UnityEngine's Animator and AnimationClip: a trigger or bool plays the clip of that name over simulated
// time; at its end the clip's end pose is applied and its events are sent as messages. AddClip is non-Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class AnimationClip : Object
{
    public float length;
    public Vector3? localEulerAngles, localPosition;
    public List<string> events = new List<string>();
}

public sealed class Animator : Behaviour
{
    List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();
    [System.NonSerialized] int playing;

    public void AddClip(string triggerOrBoolName, AnimationClip clip) => clips.Add(new KeyValuePair<string, AnimationClip>(triggerOrBoolName, clip));
    public void SetTrigger(string name) => Play(name);
    public void SetBool(string name, bool value) { if (value) Play(name); }

    void Play(string name)
    {
        var clip = clips.FirstOrDefault(c => c.Key == name).Value;
        if (clip == null || !isActiveAndEnabled) return;
        int id = ++playing;
        Engine.AddTimer(this, clip.length, () =>
        {
            if (id != playing || !isActiveAndEnabled) return;
            if (clip.localEulerAngles.HasValue) transform.localEulerAngles = clip.localEulerAngles.Value;
            if (clip.localPosition.HasValue) transform.localPosition = clip.localPosition.Value;
            foreach (var e in clip.events) SendMessage(e);
        });
    }
}
