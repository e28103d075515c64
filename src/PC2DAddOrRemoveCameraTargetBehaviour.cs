/*
 * Holds one timeline clip's camera target and its add-or-remove choice, and labels the clip by
 * that choice when the graph starts. ClipReference must be set before then, because both the label
 * and ClipStartTime dereference it.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public enum PC2DAddOrRemoveCameraTarget
{
	AddCameraTarget,
	RemoveCameraTarget
}

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
	public Transform cameraTarget;
	public PC2DAddOrRemoveCameraTarget action;
	public TimelineClip ClipReference { get; set; }
	public float ClipStartTime { get { return (float)ClipReference.start; } }

	public override void OnGraphStart(Playable playable)
	{
		ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.AddCameraTarget ? "Add Camera Target" : "Remove Camera Target";

		base.OnGraphStart(playable);
	}
}
