/*
 * Settings for one matching task: whether items start already matched, whether columns are
 * shuffled, and the columns themselves; the copy constructor gives TaskMatching a set of its own.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class MatchingSet : ActivityItemSet
{
    public bool preMatchItems;
    public bool shuffleItems;
    public List<MatchingColumn> matchingColumns = new List<MatchingColumn>();

    //Copy matchingSet
    public MatchingSet(MatchingSet matchingSet)
    {
        this.preMatchItems = matchingSet.preMatchItems;
        this.shuffleItems = matchingSet.shuffleItems;
        // A new list holding the same column entries.
        this.matchingColumns = matchingSet.matchingColumns.ToList();       
        this.description = matchingSet.description;
    }
}
