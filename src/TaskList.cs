/*
 * A serializable, described list of tasks, run in list order.
 */
using System.Collections.Generic;

[System.Serializable]
public class TaskList : Info
{
    public List<Task> tasks = new List<Task>();
}
