using UnityEngine;

/// <summary>
/// Asset that lets scene events act on an NPC found by name. The NPC is looked up again on every
/// call.
/// </summary>
[CreateAssetMenu(fileName = "ScenarioActivityEventsSO", menuName = "Scenarios/ScenarioActivityEventsSO")]
public class ScenarioActivityEvents : ScriptableObject
{
    public string npcName;

    //Find NPC named in SO and Change State
    public void NpcChangeState(string enumName)
    {
        // GameObject.Find returns only active objects and takes the first match, so the name must
        // be unique among active objects.
        GameObject npc = GameObject.Find(npcName); //has to be active in scene
        if (npc != null)
        {
            NpcConversation npcConversationComp = npc.GetComponent<NpcConversation>();
            if (npcConversationComp != null)
            {
                npcConversationComp.UpdateStateByEnumName(enumName);
            }
            else
            {
                Debug.LogWarning(npcName + " missing " + typeof(NpcConversation) + " component");
            }
        }
        else
        {
            Debug.LogWarning("Cannot find " + npcName + " in scene");
        }
    }

    //Find NPC named in SO and Play Sound from string
    public void NpcPlaySoundByName(string soundName)
    {
        GameObject npc = GameObject.Find(npcName); //has to be active in scene
        if (npc != null)
        {
            NpcConversation npcConversationComp = npc.GetComponent<NpcConversation>();
            if (npcConversationComp != null)
            {
                // The sound name is passed to a method that resolves it as an enum name.
                npcConversationComp.PlaySoundByEnumName(soundName);
            }
            else
            {
                Debug.LogWarning(npcName + " missing component");
            }
        }
        else
        {
            Debug.LogWarning("Cannot find " + npcName + " in scene");
        }
    }
}
