/*
 * Holds an integer id paired with a text description as plain data.
 */
using UnityEngine;

public class Info
{
    [SerializeField]
    public int id;
    [SerializeField]
    public string description;
}
