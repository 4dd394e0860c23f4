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
        // A new list holding the same column entries. shuffleItems is not copied and keeps its
        // default false.
        this.matchingColumns = matchingSet.matchingColumns.ToList();       
        this.description = matchingSet.description;
    }
}
