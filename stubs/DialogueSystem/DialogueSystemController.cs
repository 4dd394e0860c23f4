// Stand-in for PixelCrushers.DialogueSystem's DialogueSystemController, DialogueManager, ConversationTrigger,
// DialogueLua and Subtitle: runs one conversation at a time, line by line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Subtitle
    {
        public string speaker, text, sequence;
        public override string ToString() => speaker + ": " + text;
    }

    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase = new DialogueDatabase();
        public float subtitleCharsPerSecond = 30, minSubtitleSeconds = 2;

        Conversation conversation;
        Transform actor, conversant;
        int index;
        bool waitingForMessage;
        float advanceAt;

        public bool isConversationActive => conversation != null;
        public Subtitle currentSubtitle { get; private set; }
        string CurrentLine => currentSubtitle?.ToString();

        public void StartConversation(string title, Transform actor, Transform conversant)
        {
            Conversation found = initialDatabase.conversations.FirstOrDefault(c => c.Title == title);
            if (found == null)
            {
                Debug.LogWarning("Dialogue System: no conversation titled '" + title + "'");
                return;
            }
            // The Dialogue System's own sequencer parses commands such as SendMessage(); in this
            // stub a line's sequence is sent straight to the actor, first word as the method name
            // and the rest as one string argument. Without DontRequireReceiver, Unity logs an
            // error when no component has that method.
            StopConversation();
            conversation = found;
            this.actor = actor != null ? actor : transform;
            this.conversant = conversant != null ? conversant : this.actor;
            index = -1;
            Advance();
        }

        public void StopConversation()
        {
            if (isConversationActive) Finish("OnConversationCancelled");
        }

        void OnSequencerMessage(string message)
        {
            if (message == "Continue" && isConversationActive) Advance();
        }

        void Update()
        {
            // A line without a call stays for its subtitle time, then moves on by itself.
            if (isConversationActive && !waitingForMessage && Time.time >= advanceAt) Advance();
        }

        void Advance()
        {
            if (++index >= conversation.lines.Count)
            {
                Finish("OnConversationEnd");
                return;
            }
            DialogueEntry line = conversation.lines[index];
            currentSubtitle = new Subtitle { speaker = string.IsNullOrEmpty(line.actor) ? conversation.actor : line.actor, text = line.text, sequence = line.sequence };
            Debug.Log(CurrentLine);
            string call = (line.sequence ?? "").Trim();
            waitingForMessage = call.Length > 0;
            advanceAt = Time.time + Math.Max(minSubtitleSeconds, (line.text ?? "").Length / subtitleCharsPerSecond);
            if (!waitingForMessage || actor == null) return;
            int space = call.IndexOf(' ');
            if (space < 0) actor.gameObject.SendMessage(call);
            else actor.gameObject.SendMessage(call.Substring(0, space), call.Substring(space + 1).Trim());
        }

        void Finish(string message)
        {
            Transform a = actor, c = conversant;
            conversation = null;
            currentSubtitle = null;
            actor = conversant = null;
            if (a != null) a.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
            if (c != null && c != a) c.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class DialogueManager
    {
        public static DialogueSystemController Instance => UnityEngine.Object.FindObjectOfType<DialogueSystemController>();

        public static void StartConversation(string title, Transform actor = null, Transform conversant = null) => Instance.StartConversation(title, actor, conversant);
    }

    public class ConversationTrigger : MonoBehaviour
    {
        public string conversation;

        /// <summary>Starts the conversation with this object as actor and conversant.</summary>
        public void OnUse() => DialogueManager.StartConversation(conversation, transform, transform);
    }

    public static class DialogueLua
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        /// <summary>
        /// Values go only into this private dictionary, not into a Lua environment as in the
        /// Dialogue System, so conditions and scripts never see them.
        /// </summary>
        public static void SetVariable(string variable, object value) => variables[variable] = value;
    }
}
