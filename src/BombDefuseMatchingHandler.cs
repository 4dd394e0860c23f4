/*
 * Draws the connecting line for one puzzle item. Init stores the root, the task and the
 * interactable flag, and picks the line renderer for the item's side from lineRendererPoints
 * unless one is already assigned. MatchLineTo then stretches that line to the partner handler's
 * renderer, and ClearLine collapses it to the world origin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BombDefuseMatchingHandler : MonoBehaviour {

	[System.Serializable]
	public class LinePoints
	{
		public int id;
		public Side side;
		public LineRenderer lineRenderer;
	}

	public Image image;
	public LineRenderer lineRenderer;
	public Transform rootTransform;
	public BombDefuseItem bombDefuseItem;
	public bool interactable;
	public List<LinePoints> lineRendererPoints = new List<LinePoints>();

	TaskBombDefuse taskBombDefuse;

	void Awake()
	{
		if (image == null) 
		{
			image = GetComponentInChildren<Image> ();
		}

		if(bombDefuseItem == null)
		{
			bombDefuseItem = GetComponentInChildren<BombDefuseItem>();
		}

		if(rootTransform == null)
		{
			rootTransform = transform.parent;
		}
	}

	public void Init(Transform rootTransform, TaskBombDefuse taskBombDefuse , Side side, bool interactable)
	{
		this.rootTransform = rootTransform;
		this.taskBombDefuse = taskBombDefuse;
		this.interactable = interactable;

		SetLineRendererSide(side);
	}

	public void SetLineRendererSide(Side side)
	{
		if (lineRenderer == null) {
			if (lineRendererPoints != null) {
				// Every side passed in needs an entry here, because the lookup's result is
				// dereferenced without a check.
				lineRenderer = lineRendererPoints.FirstOrDefault (l => l.side == side).lineRenderer;
			}
		}
	}

	public void MatchLineTo(BombDefuseMatchingHandler bombDefuseMatchingHandler)
	{
		lineRenderer.SetPositions (new Vector3[] { lineRenderer.transform.position, bombDefuseMatchingHandler.lineRenderer.transform.position });
	}

	public void ClearLine()
	{
		lineRenderer.SetPositions (new Vector3[] { Vector3.zero,Vector3.zero });
	}

}
