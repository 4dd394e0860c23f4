// Stand-in for UnityEngine.MonoBehaviour: coroutines, print; messages are found by Engine.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (go == null || !go.activeInHierarchy)
        {
            Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
            return null;
        }
        var co = new Coroutine(this, routine);
        Engine.coroutines.Add(co);
        Engine.Resume(co);
        return co;
    }
    public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    public static void print(object message) => Debug.Log(message);
}
