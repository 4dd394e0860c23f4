/*
 * Named boolean dialog variable, marked serializable so Unity can store it.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogVariableBool : DialogVariable {
    public bool value;

    public DialogVariableBool(string name, bool value) {
        // The name field is inherited from DialogVariable.
        this.name = name;
        this.value = value;
    }
}
