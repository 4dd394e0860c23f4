/*
 * A serializable task: its type, optional message text with a message key, and an audio clip. The
 * constructors set the type and the description, which comes from the Info base, and can also set
 * the message.
 */
using UnityEngine;

[System.Serializable]
public class Task : Info
{
    public TaskType taskType;
    [TextArea]
    public string message;
    public string messageKey;
    public AudioClip audioClip;

    public Task (TaskType taskType, string description)
    {
        this.description = description;
        this.taskType = taskType;
    }

    public Task(TaskType taskType, string description, string message)
    {
        this.description = description;
        this.taskType = taskType;
        this.message = message;
    }
}
