/*
 * Serializable data for one bomb-defuse task: the column settings and the item infos shared by
 * columns and wires.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BombDefuseSet : ActivityItemSet
{
	public List<BombDefuseColumn.Settings> bombDefuseColumns = new List<BombDefuseColumn.Settings>();
	public List<BombDefuseItem.Info> items = new List<BombDefuseItem.Info>();

}
