// Stand-in for PixelCrushers.DialogueSystem's DialogueDatabase, Conversation and DialogueEntry: conversations
// with a title, a description, the speaking actor and their lines, read from a plain JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class DialogueDatabase
    {
        public List<Conversation> conversations = new List<Conversation>();

        public static DialogueDatabase Load(string path)
        {
            return JsonSerializer.Deserialize<DialogueDatabase>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    [Serializable]
    public class Conversation
    {
        public string title, description, actor;
        public List<DialogueEntry> lines = new List<DialogueEntry>();
        public string Title => title;
        public string Description => description;
    }

    /// <summary>One line; sequence is "Method argument", sent to the conversation's actor object.</summary>
    [Serializable]
    public class DialogueEntry
    {
        public string actor, text, sequence;
    }
}
