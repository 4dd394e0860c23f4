/*
 * Data for one multiple-choice task: stem text, label start and separator strings, and the option
 * infos.
 */
using System.Collections.Generic;

[System.Serializable]
public class MultipleChoiceSet : ActivityItemSet
{
    public string stemText;
    public string startString;
    public string separatorString;
    public List<MultipleChoiceItem.Info> itemInfos = new List<MultipleChoiceItem.Info>();
}
